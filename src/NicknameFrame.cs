using UnityEngine;

/// <summary>
/// 人物下方的昵称框：昵称、VIP 标志和（对手的）剩余牌数。
/// </summary>
public class NicknameFrame : MonoBehaviour
{
	public UILabel lblNickname;
	public UISprite sprVip;			// VIP 标志，精灵名 "vip" + 等级
	public UILabel lblLeftPokerCount;	// 剩余牌数

	public const string UNSEEN_TEXT = "?";
	public static readonly Color normalCountClr = Color.white;
	public static readonly Color alertCountClr = Color.red;

	/// <summary>
	/// vipLevel 为 0 时不显示 VIP 标志；空昵称用于空座位。
	/// </summary>
	public void Refresh(int vipLevel, string nickname)
	{
		lblNickname.text = nickname;
		if (sprVip)
		{
			sprVip.spriteName = "vip" + vipLevel;
			NGUITools.SetActive(sprVip.gameObject, vipLevel > 0);
		}
	}

	/// <summary>
	/// 显示剩余牌数；剩余不超过 alertCount 张时数字变红（alertCount 为 0 时不提醒）。
	/// </summary>
	public void RefreshLeftPokerCount(int leftCount, int alertCount)
	{
		NGUITools.SetActive(lblLeftPokerCount.gameObject, true);
		lblLeftPokerCount.text = leftCount.ToString();
		lblLeftPokerCount.color = (leftCount <= alertCount) ? alertCountClr : normalCountClr;
	}

	/// <summary>
	/// 看不到剩余牌数（还没发牌或牌还多）
	/// </summary>
	public void SetLeftPokerCountUnseen()
	{
		lblLeftPokerCount.text = UNSEEN_TEXT;
		lblLeftPokerCount.color = normalCountClr;
	}
}
