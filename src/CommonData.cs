/*
 * Holds game-wide constants and mutable static lobby state: hint strings, daily goods and
 * announcement lists, and the billboard text and date. LoadLobbyData refills that state from
 * key=value pairs that ServerSettings.ReadPairs returns for lobby.txt. BillboardPanel reads
 * BillboardText and BillboardDateTime, so a panel shows newly loaded data only after it refreshes.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class CommonData
{
	public const int MAX_TABLE_SIZE = 16;
	public const string GAME_NAME = "爱掼蛋";
	public const string WEIBO_NAME = "@爱掼蛋";
	public const string LOCAL_CURRENCY_NAME = "金蛋";
	public const string WEIBO_URL = "http://weibo.com/game-example";
	public static string weiboAppKey = "YOUR_WEIBO_APP_KEY";
	public static string weiboAppSecret = "YOUR_WEIBO_APP_SECRET";
	/// <summary>
	/// One entry per daily line, in file order; readonly fixes the reference, while each load
	/// replaces the contents.
	/// </summary>
	public static readonly List<string> DailyGoodsList = new List<string>();
	public static readonly List<string> AnnouncementList = new List<string>();
	/// <summary>
	/// Hints kept in code; LoadLobbyData does not touch them.
	/// </summary>
	public static readonly List<string> TipList = new List<string>
	{
		"点击聊天按钮可以打开聊天界面",
		"用户可以通过点击空白的地方离开聊天面板",
		"语音按钮和微信一样，试试看",
		"聊天界面可以看到历史记录",
		"PC端敲回车键可以打开或关闭聊天界面",
		"PC端可以点击右上角设置按钮调节分辨率",
		"在一列牌上向上滑，可以展开这列牌",
		"在展开的一列牌向下滑，收起一列牌",
		"PC端可以使用滚轮展开或收起所有牌",
		"看同花顺累吗？点击右上角长方形按钮有惊喜！再点还有惊喜！",
		"PC用户点击鼠标中键直接打开或关闭矩阵理牌功能",
		"理成一列的时候炸弹会自动理在左边",
		"如果你的同花顺理到右边了，看看是不是选错花色了",
		"恢复理牌会把手牌回到最初始的布局",
		"点击空白处，可以取消选牌",
		"手指左右滑动可以连选",
		"打牌界面每位玩家都在呼吸，你发现了吗？",
		"暂离时就会自动开始吃大大卷",
		"六个以上的炸弹的效果是核弹哦",
		"游戏的背景是动态可变，经常登录看看是不是又有新的了",
		"商店里有很多漂亮的发型、衣服和装饰喔",
		"打牌的时候可以点击右上角的购物车，随时进入商店",
		"商店里可以买到喇叭",
		"背包里可以看到自己拥有的商品",
		"经验加成卡可以使你快速升级",
		"锁蛋卡可以减少你10%的损失",
		"三倍风险卡可以使你赢得更多，但也输得更惨哦",
		"信誉洗白卡可以使你逃跑率清零",
		"就算是使用逃跑卡，也会增加逃跑率哦",
		"踢人卡可以使你踢走不想见到的人",
		"银票可以兑换金蛋",
		"充值可以获得大把的银票",
		"游客登录与设备绑定，可以随时在个人信息界面转正",
		"在比赛房可以自动找到合适的对手",
		"语音每句话大约只有1k的流量",
		"点击左下角加号-“个人信息”可以“游客转正”哦",
		"苹果用户点击左下角加号可以评星",
		"在须打到几房间打到指定目标会奖励金蛋",
		"在任意房间打到A奖励更多金蛋",
		"发微博送金蛋，每天有上限，粉丝越多奖励越多",
		"持续在线时长每30分钟送30金蛋！",
		"点击充值可以充“银票”哦，1元RMB=10银票",
		"点击“商店-银票”可以将银票兑换成金蛋哦，10银票=1000金蛋",
		"金蛋不够了？充值银票兑换金蛋吧！1元RMB=10银票=1000金蛋",
		"逃跑有害健康！每次逃跑会扣大量金蛋！",
		"想要不限次数踢人吗？来充VIP吧！”商店-银票“200银票兑换1个月VIP！",
		"想要无限喇叭吗？来充VIP吧！”商店-银票“200银票兑换1个月VIP！",
		"想要记牌器吗？来充VIP吧！”商店-银票“200银票兑换1个月VIP！",
		"想要数牌器吗？来充VIP吧！”商店-银票“200银票兑换1个月VIP！",
		"每天送的金蛋不够花？来充VIP吧！每日赠送大量金蛋和经验！",
		"经验长得慢？装备经验加成卡，每次胜利获得额外20%经验奖励！",
		"新用户注册赠送200金蛋，花完了吗？那就去商店充值吧！",
		"玩的不够刺激？试试双倍风险卡吧！商店购买49银票一周！",
		"时运不济总是输？金蛋都被扣光了？商店购买锁蛋卡，金蛋扣除额降低10%！",
		"绑定新浪账号可直接在游戏内发微博领取奖励",
		"如果网络掉线，爱掼蛋会为您保留2分钟的重连时间！",
		"打牌界面右上角相机按钮，可截图直接发微博领奖励",
		"爱掼蛋选桌界面右上角的眼睛按钮，可以开天眼",
		"爱掼蛋货币换算：1元RMB=10银票=1000金蛋",
		"有任何意见或建议请联系客服QQ：1234 5678 90",
		"更多活动或最新消息请关注微博@爱掼蛋",
		"在“设置—个人信息”填写安全邮箱，方便忘记密码时重置密码！",
		"微信关注爱掼蛋，有什么心事可以告诉客服MM哦",
		"羡慕别人穿的美丽帅气？充值购买衣服装饰吧！",
		"爱掼蛋PC版可从官方微博下载。",
		"爱掼蛋官方粉丝群：100000000 ，欢迎来约掼友、侃大山、吐槽。",
		"爱掼蛋也有淘宝店哦，淘宝网搜索“爱掼蛋”即可。",
		"VIP 20元/月，充值多月可升级！详情点击大厅下方”VIP“",
		"比赛房可以爬天梯，实时计算排名，证明自己掼蛋实力！",
		"爱掼蛋等级和经验有关，蛋越大等级越高。",
		"蜗牛蛋<壁虎蛋<蜂鸟蛋<麻雀蛋<喜鹊蛋<猫头鹰蛋<鹌鹑蛋",
		"PC版支持支付宝充值哦！下载地址见官方微博",
		"安卓手机支持短信充值哦，移动、联通、电信都可以！",
		"同账号同时间只可在一个客户端登录",
		"鸽子蛋<鸡蛋<鸭蛋<鹅蛋<龟蛋<企鹅蛋<鸵鸟蛋",
		"爱掼蛋官网：www.game.example，爱掼蛋由示例公司出品",
		"数牌器：显示其他玩家手里还有多少张牌",
		"记牌器：可以统计各大小的牌还剩多少张",
		"每周微博都会公布爱掼蛋英雄排行榜哦，记得去看看自己在不在榜单内吧！",
		"爱掼蛋目前最高等级为哥斯拉蛋，奋斗吧骚年！"
	};
	/// <summary>
	/// Starts as the time the class is first initialised and keeps that value until a
	/// billboard_date line is read.
	/// </summary>
	public static System.DateTime BillboardDateTime = System.DateTime.Now;
	/// <summary>
	/// Empty means no billboard, and BillboardPanel then shows its placeholder texts.
	/// </summary>
	public static string BillboardText = string.Empty;

	public const string LOBBY_DATA_FILE = "lobby.txt";

	/// <summary>
	/// Reads the lobby's data (daily goods, announcements, billboard) from lobby.txt, shipped beside
	/// the game's assembly, in place of what they held. Lines key=value; daily and announcement repeat.
	/// </summary>
	public static void LoadLobbyData()
	{
		// Clearing first stops a second load from doubling entries, and keys missing from the file
		// leave these empty; BillboardDateTime is not reset here.
		DailyGoodsList.Clear();
		AnnouncementList.Clear();
		BillboardText = string.Empty;
		// Resolved against the application's base directory, not the working directory.
		foreach (KeyValuePair<string, string> pair in ServerSettings.ReadPairs(System.IO.Path.Combine(System.AppContext.BaseDirectory, LOBBY_DATA_FILE)))
		{
			switch (pair.Key)
			{
			// Repeated keys append in file order.
			case "daily":
				DailyGoodsList.Add(pair.Value);
				break;
			case "announcement":
				AnnouncementList.Add(pair.Value);
				break;
			case "billboard":
				// A later billboard line overwrites an earlier one.
				BillboardText = pair.Value;
				break;
			case "billboard_date":
				// Needs an exact four-digit year and two-digit month and day; on failure
				// TryParseExact writes default(DateTime) into the field, so the old date is lost
				// and the panel would show year 1.
				if (!System.DateTime.TryParseExact(pair.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out BillboardDateTime))
				{
					Debug.LogError("lobby data: bad date " + pair.Value);
				}
				break;
			default:
				// Unknown keys are logged and skipped, and the load goes on.
				Debug.LogError("lobby data: unknown key " + pair.Key);
				break;
			}
		}
	}
}
