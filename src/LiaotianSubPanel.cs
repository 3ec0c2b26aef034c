/*
 * Runs a chat side panel with two paged button sets and a free-text input. Start builds the
 * buttons once: a fixed phrase list, plus one button for each bracket-named sprite in ChatPanel's
 * atlas. Activate shows the panel, resets both pages and repositions the chat log. Deactivate
 * stops audio bubbles and restores game input. Typed text goes through ChatEventManager to
 * everyone at the table, after which the input is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiaotianSubPanel : MonoBehaviour {
	
	/// <summary>
	/// Set from Awake through the Instance setter, so it holds the most recently awoken panel.
	/// </summary>
	private static LiaotianSubPanel instance;
	
	public UIPageSystem duanyuPageSys;
	public UIPageSystem biaoqingPageSys;
	
	public GameObject duanyuButtonPrefab;
	public GameObject biaoqingButtonPrefab;
	
	public List<SendButton> duanyuBtnList;
	
	public List<SendButton> biaoqingBtnList;
	
	public UITable chatLog;
	
	public UISprite tabDuanyu;
	public UISprite tabBiaoqing;
	
	public Transform boxDuanyu;
	public Transform boxBiaoqing;
	
	public UIInput customTextInput;
	
	public static LiaotianSubPanel Instance {
		get{
		    return instance;
		}
		private set {
		    // A second panel logs an error but still replaces the stored instance.
		    if(instance != null){
	            Debug.LogError("more than 1 LiaotianSubPanel instance now!");
	        }
			instance = value;
		}
	}
	
	void Awake () {
		Instance = this;
	}
	
	public void Deactivate () {

		ChatPanel.Instance.StopAllAudioBubbles();
		GameUI.RecoverInputInterface();
        NGUITools.SetActive(gameObject, false);
	}
	
	public void Reset () {
		// 清空页面上已有的列表项
        duanyuPageSys.Reset();
        biaoqingPageSys.Reset();
	}

	public void Activate () {
		NGUITools.SetActive(gameObject, true);
		
		// 清空页面上已有的列表项
        duanyuPageSys.Reset();
        biaoqingPageSys.Reset();
		
        Refresh();
		
		if (SystemInfo.deviceType == DeviceType.Desktop) {
		    // Invoked by method name, so renaming _SetFocusOnCustomTextInput stops the focus
		    // silently; this runs on desktop devices only.
		    Invoke("_SetFocusOnCustomTextInput", 0.05f);
		}
	}
	
	void _SetFocusOnCustomTextInput () {
	    // Selecting the input's object in NGUI's UICamera gives it keyboard focus.
	    UICamera.selectedObject = customTextInput.gameObject;
	}

	void Start () {
		// 创建所有聊天短语的btn
		duanyuBtnList = new List<SendButton>();
		string[] duanyuList = new string[]{
		      "哈,哈哈", "不怕神一样的对手", "我等到花都谢了", "负分，滚粗", "炸滴好", 
		      "乖，不得了了曼", "你牌打滴曼恩正的曼", "干么四啊", "在想啥呢", "这是在挑战我的血压啊", 
		      "越来越看不懂了", "果不其然", "我2了", "歇得了", "阿能快得个", 
		      "乖乖隆地洞", "表韶", "学到了", "你牌打的真好", "表急，等刻", 
		      "整歇", "有急事，先走咯", "哎癔怪啊", "小炮子子", "犯嫌啊", 
		      "蛮来丝的嘛", "喝人巴拉的", "表跑，要扣分滴"
		    };
		for (int i=0; i<duanyuList.Length; i++) {
		    GameObject newBtn = Instantiate(duanyuButtonPrefab) as GameObject;
			// The index suffix keeps clone names distinct, e.g. the third phrase button ends in "
			// 2".
			newBtn.name = duanyuButtonPrefab.name + " " + i;
			SendButton sendBtn = newBtn.GetComponent<SendButton>();
			sendBtn.Text = duanyuList[i];
			sendBtn.Refresh();
			duanyuBtnList.Add(sendBtn);
			duanyuPageSys.AddElement(newBtn);
		}
		
		// 创建所有表情符号的btn
		biaoqingBtnList = new List<SendButton>();
		BetterList<string> emotiStrs = ChatPanel.Instance.emoticonAtlas.GetListOfSprites();
		foreach(string emotiStr in emotiStrs) {
		    // Only sprite names both starting with "[" and ending with "]" get a button, and the
		    // sprite name itself becomes the text sent.
		    if (!emotiStr.StartsWith("[") || !emotiStr.EndsWith("]")) {
		       continue;
		    }
		    
		    GameObject newBtn = Instantiate(biaoqingButtonPrefab) as GameObject;
			newBtn.name = biaoqingButtonPrefab.name + emotiStr;
			SendButton sendBtn = newBtn.GetComponent<SendButton>();
			sendBtn.Text = emotiStr;
			biaoqingBtnList.Add(sendBtn);
			biaoqingPageSys.AddElement(newBtn);
		}
		
		    
		// The panel starts with the phrase tab in front.
		OnDuanyuTabClick();
	}
	
	void Refresh () {
		// 重新定位聊天log
		chatLog.Reposition();
	}


	/* 
	 * NGUI Events 
	 */
	
	void OnDuanyuTabClick(){
	    tabDuanyu.spriteName = "Tab-Front-DuanYu";
	    // Disabling the front tab's collider stops it from being clicked again while it is already
	    // active.
	    tabDuanyu.collider.enabled = false;
	    boxDuanyu.localPosition = Vector3.zero;
	    
	    tabBiaoqing.spriteName = "Tab-Back-BiaoQing";
	    tabBiaoqing.collider.enabled = true;
	    // The hidden box is moved 2000 units down instead of being deactivated, so its buttons
	    // stay alive.
	    boxBiaoqing.localPosition = new Vector3(0, -2000, 0);
	}
	
	void OnBiaoqingTabClick(){
	    tabBiaoqing.spriteName = "Tab-Front-BiaoQing";
	    tabBiaoqing.collider.enabled = false;
	    boxBiaoqing.localPosition = Vector3.zero;
	    
	    tabDuanyu.spriteName = "Tab-Back-DuanYu";
	    tabDuanyu.collider.enabled = true;
	    boxDuanyu.localPosition = new Vector3(0, -2000, 0);
	}
	
	// btn: Send
	void OnSendCustomTextBtnClick(){
	    // Empty input shows an error toast and leaves the panel open.
	    if (string.IsNullOrEmpty(customTextInput.text)) {
	        Toast.CreateErrorToast("至少输一点儿内容吧");
	        return;
	    }
	    
		SendCustomText();
        ChatPanel.Instance.HideLiaotianSubPanel();
	}
	
	public void SendCustomText () {
		Debug.LogWarning ("SendCustomText");
		// Sender is MyInfo.Username, and recipients are the usernames currently at the table.
		ChatEventManager.Instance.RequestSendTextMsg (
			new Proto.CUCmd.USendTextMsg (
				MyInfo.Username, 
				GameEventManager.GetInTableUsernames(), 
				customTextInput.text)
			);
		// 清空输入框架
		customTextInput.text = string.Empty;
	}
	
	// EnterKey
	public void OnEnterBtnUp(){
		// On non-desktop devices Enter does nothing; on desktop the panel hides even when nothing
		// was sent.
		if (SystemInfo.deviceType == DeviceType.Desktop) {
			if(!string.IsNullOrEmpty(customTextInput.text)){
				SendCustomText ();
			}
			// 隐藏 sidebar
			ChatPanel.Instance.HideLiaotianSubPanel ();
		}
	}
    
}
