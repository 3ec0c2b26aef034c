/*
 * Lets UI work go ahead without a game server by answering some requests locally. Most room, shop,
 * matching and tribute requests only write a log line or do nothing. RequestReady, RequestChuPai,
 * RequestTmpLeave and RequestJudgeShowStats instead build a reply object and pass it straight to
 * the inherited Response method, so the UI gets the same callback a server reply would raise,
 * inside the same call. These replies take the player's seat or name from MyInfo and copy their
 * other fields from the request. The four presenter requests first check
 * UIManager.Instance.IsPresenter and stop with an error log for anyone else.
 */
using UnityEngine;
using Proto.GUCmd;
using Proto.Model;
using System.Collections.Generic;

/// <summary>
/// 供上层UI开发者调试游戏逻辑的游戏管理事件类
/// </summary>
public class ForUpperGameEventMgr : RealGameEventManager
{
    public ForUpperGameEventMgr()
    {

    }

    #region 房间选择
    public override void RequestShowRoom(UShowRoom showroom)
    {
        Debug.Log("UpperRequestShowRoom");
    }
    public override void RequestChooseTable(UChooseTable choosetable)
    {
        Debug.Log("RequestChooseTable(tableid=" + choosetable.table_id);
    }
    public override void RequestLeaveTable(ULeaveTable leavetable)
    {
        Debug.Log("RequestLeaveTable");
    }
    public override void RequestKickOut(UKickOut kickout)
    {

    }
    /// <summary>
    /// 刷新牌桌请求
    /// </summary>
    /// <param name="showtable"></param>
    public override void RequestShowTable(UShowTable showtable)
    {

    }
    /// <summary>
    /// 选择座位请求
    /// </summary>
    /// <param name="chooseseat"></param>
    public override void RequestChooseSeat(UChooseSeat chooseseat)
    {

    }
    #endregion

    #region 牌局进行

    #region 用户端发送的操作
    public override void RequestReady(UReady ready)
    {
        // The ready flag comes back tagged with the local player's seat. For example, a request
        // with ready_or_not true yields BUserReady with seat MyInfo.WindID and ready_or_not true.
        ResponseUserReady(new BUserReady
        {
            seat = MyInfo.WindID,
            ready_or_not = ready.ready_or_not,
        });
    }

    public override void RequestChuPai(UChuPai chupai)
    {
        Debug.Log("RequestChuPai(type=" + chupai.pattern.type);
        // The reply always reports that a pattern was played. The pattern is rebuilt from the
        // request's type and pokers, but the returned pokers list is the same fixed seven values
        // whatever was played.
        ResponseChupaiResult(new SChuPaiResult
        {
            has_pattern = true,
            pattern = new CPokerPattern(chupai.pattern.type, chupai.pattern.pokers),
            pokers = new List<byte>
            {
                1,3,6,12,43,36,76
            }
        });
    }
    public override void RequestJinGong(UJinGong jingong)
    {

    }
    public override void RequestHuanGong(UHuanGong huangong)
    {

    }
    public override void RequestHostInfo(UHostInfo hostinfo)
    {

    }
    public override void RequestLadderInfo(ULadderInfo ladderinfo)
    {

    }
    public override void RequestMatch(UMatch match)
    {

    }
    public override void RequestCancelMatch(UCancelMatch cancelmatch)
    {

    }
    #endregion

    #region 商店背包相关
    public override void RequestCommoditylist(UCommodityList commoditylist)
    {

    }
    public override void RequestMyBag(UMyBag mybag)
    {

    }
    public override void RequestBuyCommodity(UBuyCommodity buycom)
    {
        Debug.Log("RequestBuyCommodity(");
    }
    public override void RequestUseCommodity(UUseCommodity usecom)
    {

    }
    #endregion

    public override void RequestTmpLeave(UTempLeave request)
    {
        Debug.Log("RequestTmpLeave(");
        // The temporary-leave flag comes back with the local username, so the UI reacts as if the
        // server had confirmed it.
        ResponseTmpLeave(new BTempLeave
        {
            temp_leave_or_not = request.temp_leave_or_not,
            username = MyInfo.Username
        });
    }
    /// <summary>
    /// Heartbeat, shutdown and escape requests are accepted and ignored.
    /// </summary>
    public override void RequestHBRes(UHBRes request)
    { }
    public override void RequestShutDown()
    { }
    public override void RequestEscape(UEscape escape)
    { }
    #region 主持人端的操作定义
    public override void RequestJudgeRestartGame(JStopGame restart)
    { }
    public override void RequestJudgePauseGame(JPauseGame pause)
    { }
    public override void RequestJudgeRecoverData(JRecoverData re)
    { }
    public override void RequestJudgeStartRound(JStartRound mayStartRound)
    {
        // A non-presenter gets an error log and the method returns. A presenter only gets a log
        // line, because no reply is produced.
        if (!UIManager.Instance.IsPresenter)
        {
            Debug.LogError("只有主持人可以发送该请求！");
            return;
        }
        Debug.Log("RequestMayStartRound");
    }
    public override void RequestJudgeChupai(JStartChupai jchupai)
    {
        if (!UIManager.Instance.IsPresenter)
        {
            Debug.LogError("只有主持人可以发送该请求！");
            return;
        }
        Debug.Log("RequestMayChupai");
    }
    public override void RequestJudgeSetTeamName(JSetTeamName setTeamNames)
    {
        if (!UIManager.Instance.IsPresenter)
        {
            Debug.LogError("只有主持人可以发送该请求！");
            return;
        }
        Debug.Log("RequestVSetTeamName");
    }
    public override void RequestJudgeShowStats(JShowStats showStats)
    {
        if (!UIManager.Instance.IsPresenter)
        {
            Debug.LogError("只有主持人可以发送该请求！");
            return;
        }
        // This is the only presenter request that produces a reply. The requested stats type is
        // sent through ResponseMShowStats before the log line is written.
        ResponseMShowStats(new BShowStats
        {
            type = showStats.type,
        });
        Debug.Log("RequestVShowStats");
    }
    #endregion
    #endregion
}
