// Part of the stand-in servers: the store of accounts that the hall and game stand-ins share, as the
// real servers share one. A user name's account starts from the hall data file's user, bag and
// privacy records at its login; a purchase, a use, an accepted edit and submitted privacy fields
// change it, and the replies about the player are built from it. No game rule beyond that: nothing is checked or refused.
using System.Collections.Generic;
using Proto.Model;

namespace Servers {
	/// <summary>
	/// One user's account: money, second money, the edited profile fields, the privacy data and the bag.
	/// </summary>
	public class Account {
		public readonly string username;
		public long money;
		public long cash;
		public string nickname;
		public int gender;
		public string description;
		public string email;
		/// <summary>
		/// CUserPrivacy: the data file's privacy records, then each submission appended (read in
		/// order, the later value of a field wins).
		/// </summary>
		public byte[] privacy;
		public readonly List<CBagItem> bag = new List<CBagItem>();

		public Account(string username, DataFile data) {
			this.username = username;
			money = data.Number("user", "money");
			cash = data.Number("user", "cash");
			nickname = data.Text("user", "nickname");
			gender = (int)data.Number("user", "gender");
			description = data.Text("user", "description");
			email = data.Text("user", "email");
			foreach (string[] r in data.Records("bag")) {
				bag.Add(new CBagItem(r[0], int.Parse(r[1]), int.Parse(r[2])));
			}
			CUserPrivacy fromFile = new CUserPrivacy();
			foreach (string[] r in data.Records("privacy")) {
				typeof(CUserPrivacy).GetMethod("Set" + r[0]).Invoke(fromFile, new object[] { r[1] });
			}
			privacy = fromFile.GetData();
		}

		/// <summary>
		/// Adds count of the item (takes it off when negative) and gives the count now: an item new
		/// to the bag comes unequipped, one used up leaves it.
		/// </summary>
		public int Add(string cname, int count) {
			lock (bag) {
				CBagItem item = bag.Find(i => i.cname == cname);
				if (item == null) {
					bag.Add(item = new CBagItem(cname, 0, 0));
				}
				item.count += count;
				if (item.count <= 0) {
					bag.Remove(item);
				}
				return item.count;
			}
		}

		/// <summary>
		/// Equips (state 1) or takes off (0) an item worn rather than spent, whose count stays, and
		/// gives that count; equipping takes off the others of its type (sameType: their names).
		/// </summary>
		public int Equip(string cname, int state, List<string> sameType) {
			lock (bag) {
				foreach (CBagItem item in bag) {
					if (item.cname == cname) {
						item.state = state;
					} else if (state == 1 && sameType.Contains(item.cname)) {
						item.state = 0;
					}
				}
				return Add(cname, 0);
			}
		}

		/// <summary>
		/// CBag (CBagItem: cname, count, state).
		/// </summary>
		public byte[] Bag() {
			MessageWriter message = new MessageWriter();
			lock (bag) {
				foreach (CBagItem item in bag) {
					message.Msg(1, new MessageWriter().Str(1, item.cname).Int(2, item.count).Int(3, item.state).GetData());
				}
			}
			return message.GetData();
		}
	}

	public class Accounts {
		private readonly DataFile data;
		private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

		/// <summary>
		/// Accounts started from that (the hall's) data file, whose commodity records price purchases.
		/// </summary>
		public Accounts(DataFile data) {
			this.data = data;
		}

		/// <summary>
		/// The account under that user name, started from the data file the first time (at login).
		/// </summary>
		public Account Of(string username) {
			lock (accounts) {
				Account account;
				if (!accounts.TryGetValue(username, out account)) {
					accounts[username] = account = new Account(username, data);
				}
				return account;
			}
		}

		/// <summary>
		/// A purchase: price × count off the money of the commodity record's currency (cash is the
		/// second money), and the count into the bag; gives the item's count now. A commodity with no
		/// record costs nothing.
		/// </summary>
		public int Buy(Account account, string cname, int count) {
			lock (account.bag) {
				foreach (string[] r in data.Records("commodity")) {
					if (r[0] != cname) {
						continue;
					}
					long cost = long.Parse(r[3]) * count;
					if (int.Parse(r[5]) == CurrencyType.C_CASH) {
						account.cash -= cost;
					} else {
						account.money -= cost;
					}
				}
				return account.Add(cname, count);
			}
		}
	}
}
