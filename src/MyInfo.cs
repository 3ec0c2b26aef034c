using System.Collections.Generic;
using UnityEngine;
using Proto.Model;

/// <summary>
/// The player himself: what PlayerInfo keeps for any user plus his account (money, cash, exp,
/// profile), where he is (room, table, seat), his connection data and his bag. Made when the hall
/// accepts the login; null before that.
/// </summary>
public class MyInfo : PlayerInfo {
	private static MyInfo instance;
	public static MyInfo Instance {
		get { return instance; }
		set {
			if (instance != null && value != null) {
				Debug.LogError("more than 1 MyInfo instance now!");
			}
			instance = value;
		}
	}

	/// <summary>
	/// The enterprise (company match) build: watchers' chat goes to the rolling news there.
	/// </summary>
	public static bool isEnterpriseVersion = false;

	public static string Username {
		get { return Instance.username; }
	}
	public static string Nickname {
		get { return Instance.nickname; }
	}
	/// <summary>
	/// The seat 0 to 3 at the current table, -1 when not seated.
	/// </summary>
	public static int WindID {
		get { return Instance.windID; }
	}
	public static long RoomID {
		get { return Instance.roomID; }
	}
	public static long TableID {
		get { return Instance.tableID; }
	}
	/// <summary>
	/// The current room's type, 0 outside a room.
	/// </summary>
	public static int RoomType {
		get { return Instance.roomInfo == null ? 0 : Instance.roomInfo.type; }
	}
	public static CRoom RoomInfo {
		get { return Instance.roomInfo; }
	}

	public long money;
	public long cash;
	public long exp;
	public int gender;
	public string email = string.Empty;
	public string token;
	public string chatServerAddr;
	public WeiboSSO weibo;

	public long roomID = -1;
	public long tableID = -1;
	public int windID = -1;
	public CRoom roomInfo;
	public RaceInfo curRaceInfo;
	public int raceRank;
	public bool isZanli;

	/// <summary>
	/// The player is in that room now (-1: in none); its info comes from the hall's room list.
	/// </summary>
	public void SetRoom(long id) {
		roomID = id;
		roomInfo = HallEventManager.Instance == null ? null : HallEventManager.Instance.rooms.Find(r => r.room_id == id);
	}

	private List<CBagItem> myBagItems = new List<CBagItem>();
	/// <summary>
	/// The bag as the hall last sent it, changed since by using, equipping and attaining items.
	/// </summary>
	public List<CBagItem> MyBagItems {
		get { return myBagItems; }
		set { myBagItems = value ?? new List<CBagItem>(); }
	}

	public MyInfo(CUser user, string token) : base(user) {
		this.token = token;
	}

	public override void Refresh(CUser user) {
		base.Refresh(user);
		if (user.has_gender) gender = user.gender;
		if (user.has_exp) exp = user.exp;
		if (user.has_money) money = user.money;
		if (user.has_cash) cash = user.cash;
		if (user.has_email) email = user.email;
		if (user.has_temp_leave) isZanli = user.temp_leave == 1;
	}

	/// <summary>
	/// The index of the item in MyBagItems, -1 when the bag has none of it.
	/// </summary>
	public int FindMyBagItem(string cname) {
		for (int i = 0; i < myBagItems.Count; i++) {
			if (myBagItems[i].cname == cname) {
				return i;
			}
		}
		return -1;
	}

	public int GetItemCount(string cname) {
		int ind = FindMyBagItem(cname);
		return ind < 0 ? 0 : myBagItems[ind].count;
	}

	/// <summary>
	/// The server's count replaces ours: a missing item is added, and one down to 0 leaves the bag.
	/// </summary>
	public void SetItemCount(string cname, int count) {
		int ind = FindMyBagItem(cname);
		if (count <= 0) {
			if (ind >= 0) {
				myBagItems.RemoveAt(ind);
			}
		} else if (ind < 0) {
			myBagItems.Add(new CBagItem(cname, count, 0));
		} else {
			myBagItems[ind].count = count;
		}
	}

	/// <summary>
	/// An item was used and leftCount of it remain; the last one used takes it out of the bag.
	/// </summary>
	public void UsedItem(string cname, int leftCount) {
		if (FindMyBagItem(cname) < 0) {
			Debug.LogError("used an item not in the bag: " + cname);
		}
		SetItemCount(cname, leftCount);
		BagSubPanel.RefreshInterface();
	}

	/// <summary>
	/// An item was equipped (installed) or taken off, leftCount of it remain.
	/// </summary>
	public void InstalledItem(string cname, int leftCount, bool installed) {
		int ind = FindMyBagItem(cname);
		if (ind < 0) {
			Debug.LogError("equipped an item not in the bag: " + cname);
			myBagItems.Add(new CBagItem(cname, leftCount, installed ? 1 : 0));
			return;
		}
		myBagItems[ind].count = leftCount;
		myBagItems[ind].state = installed ? 1 : 0;
	}

	/// <summary>
	/// Adds count of the item (a gift, a reward): to the one in the bag, or as a new, unequipped one.
	/// </summary>
	public void AttainItems(string cname, int count) {
		int ind = FindMyBagItem(cname);
		if (ind < 0) {
			myBagItems.Add(new CBagItem(cname, count, 0));
		} else {
			myBagItems[ind].count += count;
		}
	}
}
