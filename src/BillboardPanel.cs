/*
 * Shows the billboard text and date held in CommonData in a panel, keeping one live panel in a
 * static slot. Awake registers the panel and destroys any earlier registered one; OnDestroy clears
 * the slot only while this panel still holds it. Start fills the labels once, and RefreshInterface
 * reruns Refresh on the registered panel after the data changes.
 */
using System;
using UnityEngine;

public class BillboardPanel : MonoBehaviour
{
	private static bool hasInstance;
	private static BillboardPanel instance;
	public UILabel lblContent;
	public UILabel lblDate;
	public UISprite sprOpenButton;
	public static bool HasInstance
	{
		get
		{
			return BillboardPanel.hasInstance;
		}
	}
	public static BillboardPanel Instance
	{
		get
		{
			return BillboardPanel.instance;
		}
		private set
		{
			// A second panel waking replaces the first: the older GameObject is destroyed and the
			// new one takes the slot.
			if (BillboardPanel.instance != null)
			{
				Debug.LogError("more than 1 BillboardPanel instance now!");
				UnityEngine.Object.Destroy(BillboardPanel.instance.gameObject);
			}
			BillboardPanel.instance = value;
			if (BillboardPanel.instance)
			{
				BillboardPanel.hasInstance = true;
			}
		}
	}
	private void Awake()
	{
		BillboardPanel.Instance = this;
	}
	private void OnDestroy()
	{
		// A panel that replaced this one stays registered.
		if (BillboardPanel.instance == this)
		{
			BillboardPanel.instance = null;
			BillboardPanel.hasInstance = false;
		}
	}
	private void Start()
	{
		this.Refresh();
	}
	public static void RefreshInterface()
	{
		// Unity's bool test on the object makes this a no-op before any panel has woken.
		if (BillboardPanel.Instance)
		{
			BillboardPanel.Instance.Refresh();
		}
	}
	private void Refresh()
	{
		if (!string.IsNullOrEmpty(CommonData.BillboardText))
		{
			this.lblContent.text = CommonData.BillboardText;
			// Year, month and day are inserted without zero padding.
			this.lblDate.text = string.Format("{0}年{1}月{2}日", CommonData.BillboardDateTime.Year, CommonData.BillboardDateTime.Month, CommonData.BillboardDateTime.Day);
			this.sprOpenButton.spriteName = "button-new news";
			// Invokes OnClick on components of the button's parent object, as a press would.
			this.sprOpenButton.transform.parent.SendMessage("OnClick");
		}
		else
		{
			this.lblContent.text = "还木有公告哦";
			this.lblDate.text = "还木有时间哦";
			this.sprOpenButton.spriteName = "button-pullright";
		}
	}
	private void OnOpenBtnClick()
	{
		// Puts back the sprite that Refresh swaps out when there is billboard text.
		this.sprOpenButton.spriteName = "button-pullright";
	}
}
