/*
 * Shows one seat of a room, chosen by windID, along with the player in it: name, level, rates,
 * ready tween, portrait, and a popup holding kick and add-friend buttons. Refresh either fills
 * these from playerInfo or clears them when the seat is empty, then always runs the ready,
 * portrait and button-enable refreshes in that order. Clicking the seat asks to sit in it when it
 * is empty, or opens the info popup for another player's seat. The seat's own button is enabled
 * only where the local player can act.
 */
using UnityEngine;

public class WindIcon : MonoBehaviour
{
    /// <summary>
    /// These seat indices also index the two strings below; for example, W = 3 gives 'W' or 'w'.
    /// </summary>
    public const int S = 0, E = 1, N = 2, W = 3;

    public const string Int2CharHigh = "SENW";

    public const string Int2CharLow = "senw";

    public int windID;

    public PlayerInfo playerInfo;

    public FigureOrHead figure;

    public TweenColor readySprite;
    public NicknameFrame frmNickname;
    public UILabel lblLevel, lblChenghao, winRateLabel, escapeRateLabel, lblDescription;
    public Transform windInfoTra;
    public UIButton btnKick;
    public UIButton btnJiaweihaoyou;
    public UISprite sprCover3Label;

    public void Reset()
    {
        OnWindInfoCancelBtnClick();
    }

    private static Color myNameClr = new Color(255, 255, 255);//白色
    private static Color theirNameClr = new Color(54f / 255f, 1f, 0f);//#36ff00

    public void Refresh()
    {
        // The filled branch needs both a player and room info; an occupied seat with no room info
        // falls through to the cleared branch.
        if (playerInfo != null && MyInfo.Instance.roomInfo != null)
        {
            frmNickname.Refresh(playerInfo.vipLevel, playerInfo.nickname);

            lblLevel.text = playerInfo.LevelFormatString;
            lblChenghao.text = playerInfo.Chenghao;
            winRateLabel.text = playerInfo.winRateString;

            // The same label shows the escape rate when race_id is 0 and the player's race score
            // otherwise, and the cover sprite is switched to match.
            if (MyInfo.RoomInfo.race_id == 0)
            {
                escapeRateLabel.text = playerInfo.escapeRateString;
                sprCover3Label.spriteName = "逃跑率";
            }
            else
            {
                escapeRateLabel.text = playerInfo.raceScore.ToString();
                sprCover3Label.spriteName = "积分";
            }

            bool isSelf = playerInfo.username == MyInfo.Instance.username;
            frmNickname.lblNickname.color = isSelf ? myNameClr : theirNameClr;

            btnKick.isEnabled = !isSelf;
            // Add-friend stays disabled for every seat, including other players' seats.
            btnJiaweihaoyou.isEnabled = false;
            lblDescription.text = playerInfo.description;
        }
        else//离座
        {
            // Leaving the seat also closes any open info popup; lblDescription is not cleared
            // here.
            NGUITools.SetActive(windInfoTra.gameObject, false);
            frmNickname.Refresh(0, string.Empty);
            lblLevel.text = string.Empty;
            lblChenghao.text = string.Empty;
            winRateLabel.text = string.Empty;
            escapeRateLabel.text = string.Empty;
        }

        RefreshReady();
        RefreshHeadPortrait();
        RefreshBtnEnabled();
    }

    public void RefreshReady()
    {
        if (playerInfo != null)
        {
            // An unready player plays the tween forward and a ready one plays it in reverse; Stop
            // is sent first so each call starts the tween afresh.
            if (!playerInfo.isReady)
            {
                readySprite.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                readySprite.SendMessage("Play", true, SendMessageOptions.DontRequireReceiver);
            }
            else if (playerInfo.isReady)
            {
                readySprite.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                readySprite.SendMessage("Play", false, SendMessageOptions.DontRequireReceiver);
            }

            bool isSelf = (playerInfo.username == MyInfo.Username);
            // For the local player's own seat, WindSubPanel also updates its own ready display.
            if (isSelf)
                WindSubPanel.Instance.RefreshMyReady();
        }
        else
        {
            // An empty seat shows the same tween as an unready player.
            readySprite.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
            readySprite.SendMessage("Play", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void RefreshHeadPortrait()
    {
        if (playerInfo != null)
        {
            figure.ResetFigureDeco(playerInfo);
        }
        else
        {
            figure.ResetToEmpty();
        }
    }

    public void RefreshBtnEnabled()
    {
        UIButton btn = GetComponent<UIButton>();

        if (playerInfo != null)
        {
            // An occupied seat is clickable only when it belongs to someone else, because clicking
            // is how another player's popup is opened.
            btn.isEnabled = (playerInfo.username != MyInfo.Username);
        }
        else
        {
            // An empty seat is clickable only while the local player is not ready, since clicking
            // it asks for that seat.
            if (MyInfo.Instance.isReady)
            {
                btn.isEnabled = false;
            }
            else
            {
                btn.isEnabled = true;
            }
        }

        // Disabling the seat button also closes its popup, so it cannot stay open on a seat that
        // can no longer be clicked.
        if (!btn.isEnabled) OnWindInfoCancelBtnClick();
    }

    void OnWindFrameBtnClick()
    {
        // The seat is looked up through WindSubPanel's array by windID rather than through this
        // icon's playerInfo field.
        if (WindSubPanel.Instance.windArray[windID].playerInfo == null)
        {
            // Only a player, not any other kind of room member, may ask for an empty seat.
            if (GameEventManager.IsPlayer)
            {
                GameEventManager.Instance.RequestChooseSeat(new Proto.GUCmd.UChooseSeat(windID));
            }
        }
        else if (WindSubPanel.Instance.windArray[windID].playerInfo.username != MyInfo.Username)
        {
            NGUITools.SetActive(windInfoTra.gameObject, true);
        }
    }

    void OnWindInfoCancelBtnClick()
    {
        NGUITools.SetActive(windInfoTra.gameObject, false);
    }

    void OnKickBtnClick()
    {
        if (playerInfo != null)
        {
            // The kick request names the seat by index rather than the player; the popup is closed
            // whether or not the request was sent.
            GameEventManager.Instance.RequestKickOut(new Proto.GUCmd.UKickOut(windID));
        }
        else
        {
            Debug.LogError("踢人却找不到PlayerInfo WindIcon.cs:132");
        }

        OnWindInfoCancelBtnClick();
    }

    void OnJiaweihaoyouBtnClick()
    {
        Debug.LogWarning("On加为好友Click wind=" + windID + " usern=" + playerInfo.username);
    }
}
