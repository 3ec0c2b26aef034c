/*
 * Lets the player post a status message, optionally with the current photo. When the panel starts,
 * it loads the photo from a local file into a new material for the preview texture. The send
 * button appends a fixed tag, posts with or without the photo and closes the panel straight away.
 * HasInstance tracks whether a live panel exists: the Instance setter raises it, and OnDestroy
 * lowers it only for the current instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Calvalin;

public class UpdateStatusPanel : BaseTempSingletonPanel
{
    private static bool hasInstance;

    public static bool HasInstance
    {
        get
        {
            return hasInstance;
        }
    }


    private static UpdateStatusPanel instance;

    public static UpdateStatusPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 UpdateStatusPanel instance now!");
                GameObject.Destroy(instance.gameObject);
            }
            instance = value;
            // hasInstance is raised only for a non-null value; clearing it is left to OnDestroy.
            if (instance)
            {
                hasInstance = true;
            }
        }
    }

    public UIInput uiInput;
    public UITexture photo;

    public UICheckbox chkWithPhoto;
    public UILabel lblRewardInfo;
	public UILabel lblScreenName;

    private Texture2D mTex = null;
    private Material mMat = null;
    private WWW www = null;

    void Awake()
    {
        Instance = this;
    }
    
	/// <summary>
	/// Creates the panel if none exists and does nothing else. Its text is set separately through
	/// Refresh.
	/// </summary>
	public static void Load()
	{
		if (!Instance)
		{
			ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.updateStatusPanelPrefab);
		}
	  
	}

    IEnumerator Start()
    {
        //若无图，不显示
        if (string.IsNullOrEmpty(PhotoManager.Instance.curPhotoUploadAddr))
        {
            yield break;
        }
        
        string prefix;
        //兼容win phone
        if (PhotoManager.Instance.curPhotoWWWAddr.StartsWith("/"))
		{
            prefix = "file://";
		}
        else
        {
            prefix = "file:///";
        }

        string url = prefix + PhotoManager.Instance.curPhotoWWWAddr;
        Debug.LogWarning("url=" + url);
        www = new WWW(url);
        yield return www;
        mTex = www.texture;
        if (mTex != null)
        {
            // A new material is made each time, cloned from the widget's own material when it has
            // one, so setting its texture leaves any shared material unchanged. OnDestroy destroys
            // this material and the texture.
            if (photo.material == null)
            {
                mMat = new Material(Shader.Find("Unlit/Texture"));
            }
            else
            {
                mMat = new Material(photo.material);
            }
            photo.material = mMat;
            mMat.mainTexture = mTex;
        }
        www.Dispose();
    }

    public void Refresh(string screenName, string rewardInfo, string defaultText = null)
    {
        lblScreenName.text = string.Format("——{0}", screenName);

        lblRewardInfo.text = rewardInfo;
        // A null defaultText leaves whatever is already in the input field.
        if (defaultText != null)
        {
            uiInput.text = defaultText;
        }
    }
	
	void OnFabuBtnClick()
    {
        // A null input counts as empty, and the fixed tag is appended unless the text already
        // contains it, so an empty post becomes just the tag.
        string sStatus = uiInput.text==null?string.Empty:uiInput.text;

        if (!sStatus.Contains("@爱掼蛋"))
        {
            sStatus += "@爱掼蛋";
        }

        if (chkWithPhoto.isChecked)
        {
            Toast.CreateToast("正在上传图片，请耐心等待");
            MyInfo.Instance.weibo.UpdatePictureStatus(sStatus, PhotoManager.Instance.curPhotoUploadAddr);
        }
        else
        {
            MyInfo.Instance.weibo.UpdateStatus(sStatus);
        }
        // Closes right after sending, without waiting for a result. Unload also stops the photo
        // coroutine; OnDestroy releases its loader.
        Unload();
    }

    public override void Unload()
    {
        StopAllCoroutines();
        base.Unload();
    }

    protected override void OnDestroy()
    {
        if(mMat!=null)
            Destroy(mMat);

        if(mTex!=null)
            Destroy(mTex);

        // A loader stopped mid-load by Unload is released here.
        if(www!=null)
            www.Dispose();

        // Only the current instance clears the flag, so destroying a replaced panel leaves
        // HasInstance true for the new one.
        if(instance == this)
            hasInstance = false;
        base.OnDestroy();
    }
	
	
}
