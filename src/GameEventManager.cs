/*
 * Holds the client-side game state shared across the app and declares the request and response
 * calls that a concrete manager must implement. A single instance owns the per-game fields such as
 * team levels, hand, table list and pause flag. It is created lazily as a RealGameEventManager or
 * swapped in through the Instance setter. Seats, presenters and watchers live in static fields
 * instead. Static properties combine that instance with MyInfo to work out team membership, which
 * side holds the level and the current level number. Helpers search seats and spectator lists, map
 * seat ids to on-screen positions, and _UseItem applies an item-use result to the bag and its
 * panels.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using Proto.GUCmd;
using Proto.Model;

public abstract class GameEventManager : IGameEventRequest, IGameEventResponse {
	protected GameEventManager() { }

	// 实践对象
	private static GameEventManager instance;
	/// <summary>
	/// Reading Instance before anything was assigned creates a RealGameEventManager and logs that
	/// the default is used. Assigning replaces it with a warning, so every static property below
	/// that goes through Instance reads from whichever object is current.
	/// </summary>
	public static GameEventManager Instance {
		get {
			if (instance == null) {
				instance = new RealGameEventManager();
				Debug.Log("没有赋予GameEventManager的实例，将使用默认");
			}
			return instance;
		}
		set {
			Debug.LogWarning("切换实例为" + value);
			instance = value;
		}
	}

	// 游戏状态
	protected List<SimpleTableInfo> totalTableInfoList = new List<SimpleTableInfo>();
	public static List<SimpleTableInfo> TotalTableInfoList {
		get { return instance.totalTableInfoList; }
	}


	// 队伍信息，级数
	public const int NONE_HOST = -1;
	public const int OUR_HOST = 3;
	public const int THEIR_HOST = 4;
	public PokerNumType team1Host = PokerNumType.P2;	// 初始值，甲方队伍的级数（两方独立的级数）
	public PokerNumType team2Host = PokerNumType.P2;	// 乙方队伍的级数
	[HideInInspector]
	public int team1SurpassA; // 1:surpassA,0:Not 队伍1是否过了a
	[HideInInspector]
	public int team2SurpassA;// 队伍2是否过了A
	protected int hostTeam;	// 级数对应队伍，1或2
	/// <summary>
	/// True when at least one presenter or watcher is listed; seated players are not counted.
	/// </summary>
	public static bool HasSpectator {
		get {
			return presenters.Count > 0 || watchers.Count > 0;
		}
	}
	public static bool IsOurHost {
		get {
			return WhoseHost == OUR_HOST;
		}
	}
	/// <summary>
	/// Compares the team holding the level with our team, derived from our seat. Example: WindID 1
	/// gives OurTeam 2, so hostTeam 2 yields OUR_HOST, hostTeam 1 yields THEIR_HOST, and any other
	/// value, including the field's default 0, yields NONE_HOST.
	/// </summary>
	public static int WhoseHost {
		get {
			if (HostTeam == OurTeam) {
				return OUR_HOST;
			} else if (HostTeam == TheirTeam) {
				return THEIR_HOST;
			} else {
				return NONE_HOST;
			}
		}
	}
	/// <summary>
	/// Picks the level field by our team number: seats 0 and 2 read team1Host, seats 1 and 3 read
	/// team2Host.
	/// </summary>
	public static PokerNumType OurHostNum {
		get {
			if (OurTeam == 1) {
				return Instance.team1Host;
			} else {
				return Instance.team2Host;
			}
		}
	}
	public static PokerNumType TheirHostNum {
		get {
			if (TheirTeam == 1) {
				return Instance.team1Host;
			} else {
				return Instance.team2Host;
			}
		}
	}
	public static int HostTeam {
		get {
			return Instance.hostTeam;
		}
	}
	/// <summary>
	/// Every case that is not ours, including NONE_HOST, falls through to the other team's level.
	/// </summary>
	public static PokerNumType HostNum {
		get {
			if (IsOurHost) {
				return OurHostNum;
			} else {
				return TheirHostNum;
			}
		}
	}


	// 个人信息
	protected List<Poker> myPokers = new List<Poker>();
	public static List<Poker> MyPokers {
		get { return Instance.myPokers; }
	}
	public static string Username {
		get { return MyInfo.Username; }
	}
	public static string Nickname {
		get { return MyInfo.Nickname; }
	}
	public static int RoomType {
		get { return MyInfo.RoomType; }
	}
	public static long RoomID {
		get { return MyInfo.RoomID; }
	}
	public static long TableID {
		get { return MyInfo.TableID; }
	}
	/// <summary>
	/// Backed by the instance field, which stays CharacterType.None until something sets it.
	/// </summary>
	public static CharacterType Character {
		get { return Instance.character; }
		set { Instance.character = value; }
	}
	public static bool IsPlayer {
		get { return Character == CharacterType.Player; }
	}
	public static bool IsPresenter {
		get { return Character == CharacterType.Presenter; }
	}
	public static bool IsWatcher {
		get { return Character == CharacterType.Watcher; }
	}
	/// <summary>
	/// Presenters and watchers both count as spectators; None counts as neither a player nor a
	/// spectator.
	/// </summary>
	public static bool IsSpectator {
		get { return Character == CharacterType.Watcher || Character == CharacterType.Presenter; }
	}
	/// <summary>
	/// Maps the role to a numeric code: player 1, watcher 2, presenter 3, and 0 for None or any
	/// other role.
	/// </summary>
	public static int UserType {
		get {
			if (IsPlayer) {
				return 1;
			} else if (IsPresenter) {
				return 3;
			} else if (IsWatcher) {
				return 2;
			} else {
				return 0;
			}
		}
	}

	// 游戏状态
	public int[] leftNoPokersArray = new int[4];	// 四个角色剩余扑克数，用于计算扑克数：第一个表示甲方，第二个表示乙方
	public string myChupaiKey = string.Empty;	// 每局我自己最后一次出牌的Key
	/// <summary>
	/// Indexed by seat id 0 to 3; an empty seat is null, and the lookups below skip null entries.
	/// </summary>
	public static PlayerInfo[] windPlayers = new PlayerInfo[4];
	public static List<PlayerInfo> presenters = new List<PlayerInfo>();
	public static List<PlayerInfo> watchers = new List<PlayerInfo>();

	public static int WindID {
		get { return MyInfo.WindID; }
	}
	/// <summary>
	/// Seats 0 and 2 form team 1 and seats 1 and 3 form team 2; any other WindID, such as -1, falls
	/// into team 2 here and team 1 in TheirTeam.
	/// </summary>
	protected static int OurTeam {
		get {
			return WindID == 0 || WindID == 2 ? 1 : 2;
		}
	}
	protected static int TheirTeam {
		get {
			return WindID == 0 || WindID == 2 ? 2 : 1;
		}
	}
	/// <summary>
	/// Both arrays have one slot per seat, and their elements start as null until filled.
	/// </summary>
	public List<List<byte>>[] verticalCardsLayouts = new List<List<byte>>[4]; // 手动整理牌的结果,个数代表列数
	public List<byte>[] chosenCardss = new List<byte>[4];

	/// <summary>
	/// Slot 0 is null while slots 1 and 2 start empty, lining up with the team numbers 1 and 2
	/// returned by OurTeam and TheirTeam.
	/// </summary>
	public string[] teamNames = new string[] { null, string.Empty, string.Empty };
	public IPokersPattern lastChuPai;
	private CharacterType character = CharacterType.None;
    protected bool isPaused = false;
	public static bool IsPaused {
		get { return Instance.isPaused; }
	}
    public int noRound = 0;
    public BShowStats stats = null;
	
	/// <summary>
	/// For items bought in multiples, only the remaining count is updated, and a full user-info
	/// request follows when the item is usable in the store. Other items are equip toggles: the bag
	/// entry takes the server's use_or_not state, and MyInfo is told the count and whether the item
	/// is now equipped. A non-OK result shows an error toast; codes not listed are only logged.
	/// </summary>
	public void _UseItem(SUseCommodityResult result) {
		switch ((Proto.ResultType)result.result) {
		case Proto.ResultType.OK:
			// An unknown commodity name stops here without touching the bag or any panel.
			if (!Commodity.totalDict.ContainsKey(result.cname)) {
				Debug.LogError("can't find item " + result.cname);
				return;
			}
			Commodity com = Commodity.totalDict[result.cname];

            if (com.buy_mode == Commodity.BuyMode.MULTIPLE) {
				MyInfo.Instance.UsedItem(result.cname, result.left_count);
				if (com.CanUseInStore) {
					HallEventManager.Instance.RequestUserInfo(new Proto.FenmeTo.UUserInfo(Username, Proto.FenmeTo.UUserInfo.ATTR_ALL_INFO));
				}
			} else {
				// 找到道具
				var ind = MyInfo.Instance.FindMyBagItem(result.cname);
				// When the item is not in the bag, only an error is logged and MyInfo is not
				// updated.
				if (ind < 0) {
					Debug.LogError("Can't find the item " + result.cname + ",已添加，请检查bug。 HER.cs:264");
				} else {
					// 改变道具状态＊＊＊＊＊
					var bagitem = MyInfo.Instance.MyBagItems[ind];
					bagitem.state = result.use_or_not;

					// 状态为已装备：需要卸掉同类装备
					if (bagitem.state == 1) {
						Commodity com2 = Commodity.GetCommodityByName(bagitem.cname);

						if (com2 != null) {
							foreach (var otherbagitem in MyInfo.Instance.MyBagItems) {
								Commodity othercom = Commodity.GetCommodityByName(otherbagitem.cname);
								if (othercom != null) {
									if (com2.type == othercom.type && otherbagitem.cname != result.cname) {
										otherbagitem.state = 0;
									}
								} else {
									Debug.LogError("找不到cname=" + otherbagitem.cname);
								}
							}
							BagSubPanel.RefreshInterface();
						} else {
							Debug.LogError("找不到cname=" + bagitem.cname);
						}
					} else {
						// Unequipping refreshes just this item's frame, and only while the bag
						// panel exists.
						if (BagSubPanel.Instance)
							BagSubPanel.Instance.FindItemFrame(result.cname).Refresh();
					}
					// Runs for both equip and unequip, after the bag states above are updated.
					MyInfo.Instance.InstalledItem(result.cname, result.left_count, bagitem.state == 1);					
				}

			}
			break;
		case Proto.ResultType.COMMODITY_ALREADY_IN_USE:
			Toast.CreateErrorToast("物品已经装备了！");
			break;
		case Proto.ResultType.COMMODITY_ALREADY_NOT_USE:
			Toast.CreateErrorToast("物品已经卸下了");
			break;
		case Proto.ResultType.COMMODITY_COUNT_NOT_ENOUGH:
			Toast.CreateErrorToast("物品数量不够");
			break;
		case Proto.ResultType.COMMODITY_USER_NOT_HAVE:
			Toast.CreateErrorToast("您不拥有此物品");
			break;
		case Proto.ResultType.COMMODITY_VALIDITY_EXPIRED:
			Toast.CreateErrorToast("物品已经过期");
			break;
		case Proto.ResultType.COMMODITY_USE_NOT_NECESSARY:
			Toast.CreateErrorToast("不需要使用此物品");
			break;
		default:
			Debug.LogError("未知错误:" + result.result);
			break;
		}
	}

	/// <summary>
	/// Wraps each CTable in a SimpleTableInfo in the same order; an empty input yields an empty
	/// list.
	/// </summary>
	protected static List<SimpleTableInfo> GetTableListFromProto(List<Proto.Model.CTable> tables) {
		List<SimpleTableInfo> list = new List<SimpleTableInfo>();
		foreach (var table1 in tables) {
			list.Add(new SimpleTableInfo(table1));
		}
		return list;
	}

	/// <summary>
	/// Linear search returning the first matching index, or -1 when no table has that id.
	/// GetTableInfoByID does the same search but returns the entry or null.
	/// </summary>
	public static int GetTableIndexByID(long _tableID) {
		for (int i = 0; i < TotalTableInfoList.Count; i++) {
			if (TotalTableInfoList[i].tableID == _tableID) {
				return i;
			}
		}
		return -1;
	}

	public static SimpleTableInfo GetTableInfoByID(long _tableID) {
		foreach (var t in TotalTableInfoList) {
			if (t.tableID == _tableID) {
				return t;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches seats first, then presenters, then watchers, so a name listed in more than one
	/// place resolves to the first one found. A miss is logged as an error and returns null.
	/// </summary>
	public static PlayerInfo GetPlayerByUsername(string username) {
		foreach (var t in windPlayers) {
			if (t != null && t.username == username) {
				return t;
			}
		}
		foreach (var t in presenters) {
			if (t != null && t.username == username) {
				return t;
			}
		}
		foreach (var t in watchers) {
			if (t != null && t.username == username) {
				return t;
			}
		}
		Debug.LogError("in winds can't find username = " + username);
		return null;
	}

	/// <summary>
	/// Returns the seat index 0 to 3, or -1 when the user has no seat, which is the case for
	/// presenters and watchers.
	/// </summary>
	public static int GetPlayerWindID(string _username) {
		for (int i = 0; i < windPlayers.Length; i++) {
			if (windPlayers[i] != null && windPlayers[i].username == _username) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Collects seated players, then presenters, then watchers in that order, without removing
	/// duplicates.
	/// </summary>
	public static List<string> GetInTableUsernames() {
		List<string> list = new List<string>();
		foreach (var t in windPlayers) {
			if (t != null) {
				list.Add(t.username);
			}
		}
		foreach (var t in presenters) {
			if (t != null) {
				list.Add(t.username);
			}
		}
		foreach (var t in watchers) {
			if (t != null) {
				list.Add(t.username);
			}
		}
		return list;
	}

	/// <summary>
	/// Only seats are scanned, so spectators never appear. The local user is dropped by comparing
	/// each name with Username.
	/// </summary>
	public static List<string> GetInTableUsernamesWithoutMe() {
		List<string> list = new List<string>();
		foreach (var t in windPlayers) {
			if (t != null && t.username != Username) {
				list.Add(t.username);
			}
		}
		return list;
	}

	/// <summary>
	/// Converts an on-screen position to a seat by rotating by GameUI.View. Example: figID 1 with
	/// View 2 gives seat (1 + 2) % 4 = 3.
	/// </summary>
	public static int FigID2WindID(int figID) {
		return (figID + GameUI.View) % 4;
	}
	/// <summary>
	/// Rotates the other way: a player measures from their own seat, everyone else from
	/// GameUI.View, and adding 4 keeps the result non-negative. Example: a player at seat 2 sees
	/// seat 0 at position (0 - 2 + 4) % 4 = 2.
	/// </summary>
	public static int WindID2FigID(int windID) {
		if (UIManager.Instance.IsPlayer) {
			return (windID - WindID + 4) % 4;
		} else {
			return (windID - GameUI.View + 4) % 4;
		}
	}

	// 请求
	public abstract void RequestInit(string ipa, int port);	// 请求服务器初始化
	public abstract void RequestLogin(ULogin login);	//  请求服务器登陆
	public abstract void RequestShowRoom(UShowRoom showroom);	//  请求查看当前房信息
	public abstract void RequestChooseTable(UChooseTable choosetable);	//  请求进桌
	public abstract void RequestLeaveTable(ULeaveTable leavetable);	//  请求退出游戏房
	public abstract void RequestKickOut(UKickOut kickout);	//  请求提出他人
	public abstract void RequestShowTable(UShowTable showtable);	//  请求桌子信息
	public abstract void RequestChooseSeat(UChooseSeat chooseseat);	//  请求选择座位
	public abstract void RequestReady(UReady ready);	//  请求准备
	public abstract void RequestChuPai(UChuPai chupai);	//  请求出牌
	public abstract void RequestJinGong(UJinGong jingong);	//  请求进贡
	public abstract void RequestHuanGong(UHuanGong huangong);	//  请求还贡
	public abstract void RequestHostInfo(UHostInfo hostinfo);	//  请求等级信息
	public abstract void RequestLadderInfo(ULadderInfo ladderinfo);	//  请求天梯信息
	public abstract void RequestMatch(UMatch match);	//  请求天梯匹配
	public abstract void RequestCancelMatch(UCancelMatch cancelmatch);	//  取消天梯匹配
	public abstract void RequestCommoditylist(UCommodityList commoditylist);	//  请求道具列表
	public abstract void RequestMyBag(UMyBag mybag);	//  请求背包
	public abstract void RequestBuyCommodity(UBuyCommodity buycom);	//  请求购买道具
	public abstract void RequestUseCommodity(UUseCommodity usecom);	//  请求使用道具
	public abstract void RequestTmpLeave(UTempLeave request);	//  请求用户暂时离开
	public abstract void RequestShutDown();
	public abstract void RequestJudgeSetTeamName(JSetTeamName setTeamNames);//  请求裁判组设置队伍名
	public abstract void RequestJudgeStartRound(JStartRound mayStartRound);	//  请求裁判可开始开局
	public abstract void RequestJudgeChupai(JStartChupai jchupai);//  请求裁判组某次出牌信息（用于主持）
	public abstract void RequestEscape(UEscape escape);	//  请求出逃
	public abstract void RequestJudgeShowStats(JShowStats showStats);	//  请求裁判显示牌局统计
	public abstract void RequestJudgeRestartGame(JStopGame restart);	// 请求裁判重置比赛
	public abstract void RequestJudgePauseGame(JPauseGame pause);	// 请求裁判暂停比赛
	public abstract void RequestJudgeRecoverData(JRecoverData re);	// 请求裁判恢复数据
	public abstract void RequestJudgeEndGame(JEndGame re);	// 请求裁判结束比赛
	public abstract void RequestHBReq(SHBReq request);	//  心跳
	public abstract void RequestHBRes(UHBRes request);	//  心跳
	public abstract void RequestPokerPeeper(UPokerPeeper re);	// 请求透视插件
	public abstract void RequestClosePokerPeeper(UClosePokerPeeper re);	// 请求关闭透视插件
	public abstract void RequestPokerRecoder(UPokerRecorder re);	// 请求开启牌谱仪
	public abstract void RequestClosePokerRecoder(UClosePokerRecorder re);	// 请求关闭牌谱仪


	// 响应
	public abstract void ResponseLoginResult(SLoginResult result);	//  返回登录结果
	public abstract void ResponseShowRoom(SShowRoom showroom);	//  返回当前房的Tables信息
	public abstract void ResponseTableChanged(BTableChanged other);	//  返回桌子信息（一般是新游戏）
	public abstract void ResponseLadderInfo(SRankList ladderinfo);	//  返回天梯信息
	public abstract void ResponseMatchResult(SMatchResult result);	//  返回匹配结果
	public abstract void ResponseMatchInfo(BMatchInfo matchinfo);	//  返回匹配信息
	public abstract void ResponseCancelMatchResult(SCancelMatchResult result);	//  返回取消天梯匹配结果
	public abstract void ResponseChooseTableResult(SChooseTableResult result);	//  返回进桌结果
	public abstract void ResponseLeaveTableResult(SLeaveTableResult result);	//  返回离桌结果
	public abstract void ResponseShowTableResult(SShowTableResult result);	//  返回桌子信息
	public abstract void ResponseTableInOut(BTableInOut tableinout);	//  返回是否是新桌子的广播
	public abstract void ResponsePlayerChooseSeat(BPlayerChooseSeat chooseseat);	//  返回玩家更换座位信息广播
	public abstract void ResponseUserReady(BUserReady ready);	//  返回玩家准备信息广播
	public abstract void ResponseKickOutCounter(BKickOutCounter result);	// 返回是否支持提桌计数广播
	public abstract void ResponseKickOutResult(SKickOutResult result);	//  返回提桌请求结果
	public abstract void ResponseKickOut(BKickOut result);	//  返回提桌请求广播
	public abstract void ResponseUseCommodity(BUseCommodity usecom);	//  返回道具使用情况
	public abstract void ResponseHostInfo(SHostInfo hostinfo);	//  返回玩家等级信息
	public abstract void ResponseStartRound(SStartRound startround);	//  返回开始游戏信息
	public abstract void ResponseJinGongRequest(BJinGongRequest jingongRequest);	//  返回玩家进贡情况
	public abstract void ResponseJinGongResult(SJinGongResult result);	//  返回进贡信息
	public abstract void ResponseJinGongPoker(BJinGongPoker jingong);	//  返回进贡扑克
	public abstract void ResponseBJinGongResult(BJinGongResult jingongresult);	//  返回进贡结果
	public abstract void ResponseHuangongRequest(BHuanGongRequest huangongRequest);	//  返回玩家还贡情况
	public abstract void ResponseSHuangongResult(SHuanGongResult result);	//  返回还贡信息
	public abstract void ResponseHuanGongPoker(BHuanGongPoker huangong);	//  返回还贡扑克
	public abstract void ResponseKanGong(BKangGong kangong);	//  返回抗贡
	public abstract void ResponseChupaiKeyOwner(BChuPaiKeyOwner owner);	//  返回是否持key
	public abstract void ResponseChupai(BChuPai chupai);	// 返回玩家出牌情况 
	public abstract void ResponseChupaiKey(SChuPaiKey chupaikey);	//  返回出牌权的Key
	public abstract void ResponseChupaiResult(SChuPaiResult result);	// 返回玩家出牌的结果 
	public abstract void ResponseJieFeng(BJieFeng jiefeng);	//  返回解封
	public abstract void ResponseEscapeResult(SEscapeResult result);	//  返回出逃的请求结果
	public abstract void ResponseEscape(BEscape result);	//  返回玩家出逃的广播
	public abstract void ResponseTmpLeave(BTempLeave result);	//  返回用户暂时离开广播的结果
	public abstract void ResponseRoundEnd(BRoundEnd roundend);	//  返回一局结束 
	public abstract void ResponseUseCommodityResult(SUseCommodityResult result);	//  返回使用道具的结果
	public abstract void ResponseBuyResult(SBuyResult result);	//  返回购买结果
	public abstract void ResponseCommodityList(SCommodityList list);	//  返回道具列表
	public abstract void ResponseMyBagResult(SMyBagResult result);	//  返回背包结果
	public abstract void RequestCardLayout(MCardLayout layout);	// 请求整牌
	public abstract void ResponseMCardLayout(MCardLayout layout);	//  返回牌的排列 
	public abstract void ResponseBTeamName(BTeamName teamName);	//  返回队伍名
	public abstract void ResponseMShowStats(BShowStats showStats);	//  返回牌局统计
	public abstract void ResponseResumeGame(BResumeGame result);	// 比赛恢复 
	public abstract void ResponsePauseGame(BPauseGame result);	// 比赛暂停 
	public abstract void ResponseBRecoverData(BRecoverData data);// 重新给客户端灌数据 
	public abstract void ResponseEndGame(BEndGame result);	// 比赛结束
	public abstract void ResponseAnyMessage();	// 任何消息 
	public abstract void ResponseHBReq(SHBReq result);	//  返回心跳
	public abstract void ResponseHBRes(UHBRes result);	//  返回心跳
	public abstract void ResponsePokerPeeperResult(SPokerPeeperResult result);	// 返回打开插件结果
	public abstract void ResponseClosePokerPeeperResult(SClosePokerPeeperResult result);	// 返回关闭插件结果
	public abstract void ResponsePokerRecoderResult(SPokerRecorderResult result);	// 返回打开牌谱仪结果
	public abstract void ResponseClosePokerRecoderResult(SClosePokerRecorderResult result);	// 返回关闭牌谱仪结果
	public abstract void ResponseGift(SGift result);	// 赠送道具
	public abstract void ResponsePunish(SPunish result);	// 处罚
	public abstract void ResponseToast(SToast result);	// 驳回请求提示
	public abstract void ResponseCanNotConnectToServer();	//  无法连接服务器
	public abstract void ResponseDisConnectToServer();	//  与服务器断开连接
}
