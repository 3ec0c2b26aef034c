// Part of the stand-in servers: the small data file a stand-in answers its lists from. One record
// per line, "kind value value ..." separated by spaces or tabs; '#' starts a comment line.
using System;
using System.Collections.Generic;
using System.IO;

namespace Servers {
	public class DataFile {
		private readonly List<string[]> records = new List<string[]>();

		public DataFile(string path) {
			foreach (string raw in File.ReadAllLines(path)) {
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) {
					continue;
				}
				records.Add(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			}
		}

		/// <summary>
		/// The values (after the kind) of every record of that kind, in file order.
		/// </summary>
		public List<string[]> Records(string kind) {
			List<string[]> found = new List<string[]>();
			foreach (string[] r in records) {
				if (r[0] == kind) {
					string[] values = new string[r.Length - 1];
					Array.Copy(r, 1, values, 0, values.Length);
					found.Add(values);
				}
			}
			return found;
		}

		/// <summary>
		/// The value after the key in the first record of that kind keyed so ("user nickname 新手":
		/// 新手), null when there is none.
		/// </summary>
		public string Text(string kind, string key) {
			foreach (string[] r in Records(kind)) {
				if (r[0] == key) {
					return r[1];
				}
			}
			return null;
		}

		/// <summary>
		/// The number after the key in the first record of that kind keyed so ("bag speaker 5": 5),
		/// 0 when there is none.
		/// </summary>
		public long Number(string kind, string key) {
			string text = Text(kind, key);
			return text == null ? 0 : long.Parse(text);
		}
	}
}
