/*
 * Stands in for a chat event manager that does nothing. Each override shown has an empty body:
 * sending text, voice or heartbeat requests, reacting to server messages, mail, reward and
 * promo-code traffic, and connection setup, login and loss. Where a ChatEventManager is expected,
 * callers can invoke any of these members without anything being sent or any state changing. No
 * call order matters, because nothing is kept between calls.
 */
using UnityEngine;
using Proto.CUCmd;
using Proto.Model;

/// <summary>
/// The class has no fields, so every instance behaves the same.
/// </summary>
class EmptyChatEventMgr:ChatEventManager
{
    public EmptyChatEventMgr()
    { }
    #region 发送
    public override void RequestSendTextMsg(USendTextMsg request)
    {

    }
    public override void RequestSendVoiceMsg(USendVoiceMsg request)
    {

    }
    public override void RequestHBRes(UHBRes request)
    {

    }
    /// <summary>
    /// Shutdown has no effect, so calling it more than once changes nothing.
    /// </summary>
    public override void RequestShutDown()
    {

    }
    #endregion
    #region 收到

    #region 与家族聊天服务的连接
    public override void ResponseLoginResult(SLoginResult result)
    {

    }
    public override void ResponseVoiceResult(SVoiceResult result)
    {

    }
    public override void ResponseTextMsg(BTextMsg result)
    {

    }
    public override void ResponseVoiceMsg(BVoiceMsg result)
    {

    }
    public override void ResponseSysMsg(BSysTextMsg result)
    {

    }
    public override void ResponseHBReq(SHBReq result)
    {
    }
    public override void ResponseSySVoiceMsg(BSysVoiceMsg msg)
    {
    }

    public override void ResponseAnyMessage()
    {
    }

    public override void ResponseHBRes(UHBRes result)
    {
    }

    public override void RequestHBReq(SHBReq request)
    {
    }

    public override void RequestMailBox(UMailBox re)
    {
    }

    public override void RequestReadMail(UReadMail re)
    {
    }

    public override void RequestSubmitPromoCode(USubmitPromtCode re)
    {
    }

    public override void ResponseMailBox(SMailBox result)
    {
    }

    public override void ResponseMailDetail(SMailDetail result)
    {
    }

    public override void ResponseReward(SReward result)
    {
    }

    public override void ResponseProtCodeResult(SPromtCodeResult result)
    {
    }

    public override void RequestRequestReward(URequestReward re)
    {
    }

    public override void ResponseRewardResult(SRewardResult result)
    {
    }

    #endregion
    #region 底层断线重连
    /// <summary>
    /// The address and port are ignored and no connection is opened.
    /// </summary>
    public override void RequestInit(string ipa, int port)
    {
    }

    public override void RequestLogin(ULogin login)
    {
    }


    public override void ResponseCanNotConnectToServer()
    {
    }

    public override void ResponseDisConnectToServer()
    {
    }
    #endregion
    #endregion
}
