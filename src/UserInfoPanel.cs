/*
 * Shows and edits the player's profile. Awake subscribes Refresh to the hall's profile-refresh
 * event and OnDestroy removes it, so the panel redraws whenever new player info arrives. Refresh
 * masks the username, picks the visitor or registered layout and copies the profile into the
 * inputs. The save button sends an edit request holding only the fields that differ from MyInfo,
 * and the other buttons open a related panel and close this one.
 */
using UnityEngine;
using Proto;
using Proto.FenmeTo;
using Calvalin;

public class UserInfoPanel : BaseTempSingletonPanel
{
    private static bool hasInstance;

    public static bool HasInstance
    {
        get
        {
            return hasInstance;
        }
    }


    private static UserInfoPanel instance;

    public static UserInfoPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 UserInfoPanel instance now!");
                GameObject.Destroy(instance.gameObject);
            }
            instance = value;
            if (instance)
            {
                hasInstance = true;
            }
        }
    }

    public GameObject grpForVisitor;
    public GameObject grpForNonVisitor;
    public UILabel lblUsername;
    public UIInput iptNickname;
    public UIInput iptEmail;
    public UIInput iptDescription;
    public UICheckbox chkMale;
    public UICheckbox chkFemale;
    
    void Awake()
    {
        Instance = this;
		// Paired with the removal in OnDestroy. A delegate built from the same method and target
		// compares equal, so the new delegate there removes this subscription.
		HallEventManager.Instance.refreshMyInfo+=new HallEventManager.RefreshMyInfo(Refresh);
    }
	protected override void OnDestroy()
	{
		if(instance == this)
		{
			hasInstance=false;
		}
		base.OnDestroy();
		HallEventManager.Instance.refreshMyInfo-=new HallEventManager.RefreshMyInfo(Refresh);

	}
	
	
    public static void Load()
    {
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.userInfoPanelPrefab);
        }
        // Every Load refreshes from MyInfo.Instance, whether the panel was just created or already
        // open.
        Instance.Refresh(MyInfo.Instance);
    }

    public static void UnloadInterface()
    {
        if (Instance)
        {
           Instance.Unload();
        }
    }

    public void Refresh(MyInfo myInfo)
    {
        // Masks the username and expects it to be non-empty. Under 4 characters, only the first
        // and last show, so "abc" gives "a*c". Otherwise the first two and the two before the last
        // are kept, so "abcdefg" gives "ab****ef".
        if (myInfo.username.Length < 4)
        {
            lblUsername.text = string.Format("{0}*{1}", myInfo.username[0], myInfo.username[myInfo.username.Length-1]);
        }
        else
        {
            lblUsername.text = string.Format("{0}****{1}", myInfo.username.Substring(0, 2), myInfo.username.Substring(myInfo.username.Length - 3, 2));
        }
        // A username equal to the device's unique identifier marks a visitor account, which gets
        // the visitor group instead of the registered one.
        if (myInfo.username == SystemInfo.deviceUniqueIdentifier)
        {
            Debug.LogWarning("游客=" + myInfo.username);
            NGUITools.SetActive(grpForNonVisitor, false);
            NGUITools.SetActive(grpForVisitor, true);
        }
        else
        {
            NGUITools.SetActive(grpForNonVisitor, true);
            NGUITools.SetActive(grpForVisitor, false);
        }
        iptNickname.text = myInfo.nickname;
        // Gender 1 checks male and 0 checks female; any other value leaves both unchecked.
        chkMale.isChecked = myInfo.gender==1;
        chkFemale.isChecked = myInfo.gender==0;
        iptEmail.text = myInfo.email==null?string.Empty:myInfo.email;
        iptDescription.text = myInfo.description==null?string.Empty:myInfo.description;
    }

    void OnEditPasswordBtnClick()
    {
        EditPasswordPanel.Load();
        // Opens the password panel first, then closes this one.
        this.Unload();
    }

    void OnVisitorRegulizeBtnClick()
    {
        VisitorRegularizePanel.Load();
        this.Unload();
    }

    void OnSaveBtnClick()
    {
        // An empty nickname stops the save with an error toast, and nothing is sent.
        if (string.IsNullOrEmpty(iptNickname.text))
        {
            Toast.CreateErrorToast("昵称不能为空!");
            return;
        }
        UEditUserInfo ueui = new UEditUserInfo();
        

        // The nickname is compared with the static MyInfo.Nickname, and the other fields with
        // MyInfo.Instance.
        if (iptNickname.text != MyInfo.Nickname)
        {
            ueui.SetNewNickname(iptNickname.text);
        }

        // The male box alone decides the value: unchecked means 0.
        int newGender = chkMale.isChecked ? 1 : 0;
        if (newGender != MyInfo.Instance.gender)
        {
            ueui.SetSex(newGender);
        }

        if (iptEmail.text != MyInfo.Instance.email)
        {
            ueui.SetEmail(iptEmail.text);
        }

        if (iptDescription.text != MyInfo.Instance.description)
        {
            ueui.SetDescription(iptDescription.text);
        }
		
		// The request is sent even when no setter was called.
		HallEventManager.Instance.RequestEditUserInfo(ueui);

    }
}
