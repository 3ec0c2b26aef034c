using UnityEngine;

/// <summary>
/// 大厅里玩家自己的相框：人物、昵称、等级、金币和钻石，以及打开相框扩展菜单（ExtendMenu）的按钮。
/// The extend button hides while the menu is open; the menu brings it back when it closes.
/// </summary>
public class PersonInfoPanel : MonoBehaviour
{
	private static PersonInfoPanel instance;
	public static PersonInfoPanel Instance {
		get {
			return instance;
		}
		private set {
			if (instance != null) {
				Debug.LogError("more than 1 PersonInfoPanel instance now!");
			}
			instance = value;
		}
	}

	public UISprite sprFigure;
	// The sprite names of the player's own figure, by gender (1 is male).
	public string maleFigure;
	public string femaleFigure;
	public UILabel lblNickname;
	public UILabel lblLevel;
	public UILabel lblMoney;
	public UILabel lblCash;
	public GameObject btnExtend;

	// The hall whose info changes this frame follows.
	private HallEventManager hall;

	void Awake() {
		Instance = this;
	}

	void Start() {
		hall = HallEventManager.Instance;
		if (hall != null) {
			hall.refreshMyInfo += new HallEventManager.RefreshMyInfo(Refresh);
		}
		RefreshInfo();
	}

	void OnDestroy() {
		if (hall != null) {
			hall.refreshMyInfo -= new HallEventManager.RefreshMyInfo(Refresh);
		}
	}

	public static void RefreshInfoInterface() {
		if (Instance) {
			Instance.RefreshInfo();
		}
	}

	/// <summary>
	/// Puts the player's own figure back after the store previewed another one on the frame.
	/// </summary>
	public static void CancelPreviewFigureInterface() {
		if (Instance) {
			Instance.ResetFigure();
		}
	}

	public static void RecoverExtendBtn() {
		if (Instance) {
			NGUITools.SetActive(Instance.btnExtend, true);
		}
	}

	void Refresh(MyInfo myInfo) {
		RefreshInfo();
	}

	/// <summary>
	/// Shows MyInfo; before the login there is nothing to show and the frame stays as it is.
	/// </summary>
	public void RefreshInfo() {
		MyInfo me = MyInfo.Instance;
		if (me == null) {
			return;
		}
		lblNickname.text = me.nickname;
		lblLevel.text = me.LevelFormatString;
		lblMoney.text = me.money.ToString();
		lblCash.text = me.cash.ToString();
		ResetFigure();
	}

	void ResetFigure() {
		if (MyInfo.Instance != null) {
			sprFigure.spriteName = MyInfo.Instance.gender == 1 ? maleFigure : femaleFigure;
		}
	}

	// 打开扩展菜单
	void OnExtendBtnClick() {
		NGUITools.SetActive(btnExtend, false);
		ExtendMenu.Load().Reset(ExtendMenu.GetSlotList());
	}
}
