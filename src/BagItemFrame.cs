/*
 * Draws one bag cell from MyInfo's bag entry and the Commodity with the same cname. Both are read
 * on every Refresh, so the cell shows the current count and equipped state.
 */
using UnityEngine;

/// <summary>
/// 背包里的一格：一件道具的图、数量和是否装备着。
/// </summary>
public class BagItemFrame : MonoBehaviour
{
	public string cname;
	public UISprite sprPic;
	public UILabel lblCount;
	public GameObject equippedSign;	// 装备着时显示

	/// <summary>
	/// 按背包里这件道具现在的数量和状态重画。
	/// </summary>
	public void Refresh()
	{
		int ind = MyInfo.Instance.FindMyBagItem(cname);
		// An item not in the bag (index below 0) shows count 0 and no equipped sign. State 1 is
		// the only value counted as equipped.
		int count = ind < 0 ? 0 : MyInfo.Instance.MyBagItems[ind].count;
		bool equipped = ind >= 0 && MyInfo.Instance.MyBagItems[ind].state == 1;
		Commodity com = Commodity.GetCommodityByName(cname);
		// When no Commodity has this name, the sprite keeps its previous atlas and sprite name.
		if (com != null)
		{
			sprPic.atlas = com.Atlas;
			sprPic.spriteName = com.SpriteName;
		}
		lblCount.text = count.ToString();
		NGUITools.SetActive(equippedSign, equipped);
	}
}
