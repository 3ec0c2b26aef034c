/*
 * Fills the left panel with a random announcement start, a random game tip and a random daily
 * commodity from CommonData, then swaps the tip for another random one every six seconds.
 */
using UnityEngine;

public class LeftPanelTurn1 : MonoBehaviour
{
	public GoodsButton GdBtnDailyCommodity;
	public UILabel LblGameTip;
	public AnimatedLabel AnmLblAnnouncement;

	private float _nextSwitchTime;

	void Start()
	{
		// Read here: the engine's time can't be read while the component is constructed.
		_nextSwitchTime = Time.time;
		AnmLblAnnouncement.texts = CommonData.AnnouncementList.ToArray();
		AnmLblAnnouncement.timePerPhase = 20;
		AnmLblAnnouncement.RefreshNow(Random.Range(0, CommonData.AnnouncementList.Count));

		LblGameTip.text = CommonData.TipList.Count > 0 ? CommonData.TipList[Random.Range(0, CommonData.TipList.Count)] : string.Empty;

		GdBtnDailyCommodity.Refresh(CommonData.DailyGoodsList.Count > 0 ? Commodity.GetCommodityByName(CommonData.DailyGoodsList[Random.Range(0, CommonData.DailyGoodsList.Count)]) : null);
		Invoke("OnNextTipBtnClick", 6);
	}
	
	//RandomNextTip
	public void OnNextTipBtnClick()
	{
		LblGameTip.text = CommonData.TipList.Count > 0 ? CommonData.TipList[Random.Range(0, CommonData.TipList.Count)] : string.Empty;
		
		// Cancelling first means a click restarts the six-second wait instead of queueing a second
		// pending call.
		CancelInvoke("OnNextTipBtnClick");
		Invoke("OnNextTipBtnClick", 6);
	}
	
	void OnBuyBtnClick()
	{
		BuyPanel.Load(GdBtnDailyCommodity.commodity);
	}
}
