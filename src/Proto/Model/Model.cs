/*
 * Decodes server messages for trades, experience levels, payment channels, mail and reward
 * settings from a binary buffer of tagged fields, and encodes device attributes and mail back into
 * that form. Each ParseFrom walks the byte range from offset to offset+size. At each step it reads
 * a field header, switches on the field number and checks the wire type before reading the value.
 * A length that doesn't fit, or an unknown field number, ends parsing and returns the partly
 * filled object. PayChannel keeps a static registry by channel id that callers must fill through
 * ResetPayChannels or AddPayChannel before querying it, since parsing does not register anything.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Proto.Basic;
using unity = UnityEngine;

namespace Proto.Model
{
	/// <summary>
	/// One trade record as filled by ParseFrom. The has_ flags exist only for trade_no, receiver,
	/// post_state, pay_time and closed_time, so any other field absent from the input keeps its
	/// default (null or 0) and cannot be told apart from a sent zero.
	/// </summary>
	public class Trade
	{
	    public string	outer_trade_no;
		public bool	has_trade_no;
	    public string	trade_no;
	    public string	prepayment;
	    public double	total_fee;
	    public int channel;
	    public string	buyer;
		public bool	has_receiver;
	    public string	reveiver;
	    public int	pay_state;
		public bool	has_post_state;
	    public int	post_state;
	    public long	created_time;
		public bool	has_pay_time;
	    public long	pay_time;
		public bool has_closed_time;
		public long closed_time;
		public int count;  //商品数量


		/// <summary>
		/// Always returns a Trade, never null, even on bad input. Field numbers 1 to 13 are
		/// understood; any other number stops the loop at once and hands back what was read so far.
		/// </summary>
		public static Trade ParseFrom(byte[] buf, int offset, int size)
		{
			Trade trade = new Trade();
			int off = offset;
			while (off < offset + size)
			{
				// The header is read three times at the same position before off moves past it.
				// The field number picks the case, and the wire type must match the one that case
				// expects.
				int headerLength = ProtoBasic.GetHeaderLength(buf, off);
				int fieldNum = ProtoBasic.GetFieldNum(buf, off);
				WireType wireType = ProtoBasic.GetWireType(buf, off);
				off += headerLength;
				switch (fieldNum)
				{
				case 1:
					if (wireType == WireType.Length_delimited)
					{
					    // For length-delimited fields, vLen is the size of the length prefix and
					    // nLen is the byte count that follows it. The prefix is skipped first, so
					    // the bounds check compares nLen with the bytes left in the range after
					    // the prefix.
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;                    
						// Example: offset 0, size 20, off 15 after the prefix leaves 5 bytes, so
						// nLen 6 is rejected and the trade returns with only the earlier fields
						// set. A negative nLen is rejected the same way.
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return trade;
						}
						trade.outer_trade_no = ProtoBasic.GetString(buf, off, nLen);
					    off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 2:
					if (wireType == WireType.Length_delimited)
					{
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;                    
					    if (nLen < 0 || nLen > offset + size - off)
					    {
unity.Debug.LogError("error");
					        return trade;
					    }
					    trade.trade_no = ProtoBasic.GetString(buf, off, nLen);
						// Only field 2 sets a presence flag among the first three strings;
						// outer_trade_no and prepayment have none.
						trade.has_trade_no = true;
					    off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 3:
					if (wireType == WireType.Length_delimited)
					{
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;                    
					    if (nLen < 0 || nLen > offset + size - off)
					    {
unity.Debug.LogError("error");
					        return trade;
					    }
					    trade.prepayment = ProtoBasic.GetString(buf, off, nLen);
					    off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 4:
					// Field 4 is a fixed eight-byte double with no length prefix, so off moves by
					// exactly 8 rather than by a varint length.
					if (wireType == WireType.Bit64)
					{
						trade.total_fee = ProtoBasic.GetDouble(buf, off);
						off += 8;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 5:
					if (wireType == WireType.Varint)
					{
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int iValue = ProtoBasic.GetInt(buf, off);
					    off += vLen;
						trade.channel = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 6:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;                    
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return trade;
						}
						trade.buyer = ProtoBasic.GetString(buf, off, nLen);
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 7:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;                    
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return trade;
						}
						trade.reveiver = ProtoBasic.GetString(buf, off, nLen);
						// The value lands in the field spelled reveiver, while the flag is
						// has_receiver.
						trade.has_receiver = true;
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 8:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						// pay_state has no presence flag, whereas post_state below sets
						// has_post_state.
						trade.pay_state = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 9:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						trade.post_state = iValue;
						trade.has_post_state = true;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 10:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						// The three time fields are read with GetLong into long fields, unlike the
						// int varints around them.
						long iValue = ProtoBasic.GetLong(buf, off);
						off += vLen;
						trade.created_time = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 11:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						long iValue = ProtoBasic.GetLong(buf, off);
						off += vLen;
						trade.pay_time = iValue;
						trade.has_pay_time = true;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				
				case 12:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						long iValue = ProtoBasic.GetLong(buf, off);
						off += vLen;
						trade.closed_time = iValue;
						trade.has_closed_time = true;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 13:
					if (wireType == WireType.Varint) {
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int iValue = ProtoBasic.GetInt(buf, off);
					    off += vLen;
					    // count is read as an int varint like channel and pay_state and has no
					    // presence flag.
					    trade.count = iValue;
					} else {
unity.Debug.LogError("error");
					}
					break;
				// An unknown field is not skipped: the loop ends here, so any fields after it in
				// the range are never read.
				default:
					return trade;	
				}
			}

			return trade;
		}




/// <summary>
/// Produces text such as "Trade:,outer_trade_no=A1,prepayment=P,total fee = 6,channel=2,buyer=B,pay
/// state=1". trade_no appears only when has_trade_no is set, and a null string shows as empty
/// through concatenation. Receiver, post state, the times and count are not included.
/// </summary>
public override string ToString()
{
	StringBuilder sb = new StringBuilder("Trade:");
	sb.Append(",outer_trade_no=" + outer_trade_no);
	if (has_trade_no) {
		sb.Append(",trade_no="+trade_no);	
	}
	sb.Append(",prepayment=" + prepayment);
	sb.Append(",total fee = " + total_fee);
	sb.Append(",channel=" + channel);
	sb.Append(",buyer=" + buyer);
	sb.Append(",pay state=" + pay_state);
	return sb.ToString();
}
	}

	/// <summary>
	/// One experience level row: level number, name, and the minimum experience as a long.
	/// </summary>
	public class ExpLevel
	{
	    public int	level_number;
	    public string	level_name;
	    public long	min_exp;

		/// <summary>
		/// Follows the same header, switch and bounds-check pattern as Trade.ParseFrom, for field
		/// numbers 1 to 3. Any other number ends parsing.
		/// </summary>
		public static ExpLevel ParseFrom(byte[] buf, int offset, int size)
		{
			ExpLevel expLevel = new ExpLevel();
			int off = offset;
			while (off < offset + size)
			{
				int headerLength = ProtoBasic.GetHeaderLength(buf, off);
				int fieldNum = ProtoBasic.GetFieldNum(buf, off);
				WireType wireType = ProtoBasic.GetWireType(buf, off);
				off += headerLength;
				switch (fieldNum)
				{
				case 1:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						expLevel.level_number = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 2:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return expLevel;
						}
						expLevel.level_name = ProtoBasic.GetString(buf, off, nLen);
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 3:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						long bValue = ProtoBasic.GetLong(buf, off);
						off += vLen;
						expLevel.min_exp = bValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				default:
					return expLevel;
				}
			}

			return expLevel;
		}
	}

	/// <summary>
	/// A payment channel description plus a static id-to-channel registry shared by the whole
	/// process.
	/// </summary>
	public class PayChannel
	{
		/// <summary>
		/// These ids are compared against pay_channel_id. Channel ids that have no case in
		/// IsAvailableForThisPlatform are reported as unavailable.
		/// </summary>
		public const int CHANNEL_WEB_ALIPAY = 1;  //web alipay
		public const int CHANNEL_ANDROID_ALIPAY = 2;// android_alipay
		public const int CHANNEL_IOS_IAP = 3;	//ios_iap
		public const int CHANNEL_WEIYUN_SMS = 4; //weiyun sms
		public const int CHANNEL_UNICOM_SMS = 5; //unicom sms
		public const int CHANNEL_IOS_ALIPAY = 6; //ios_alipay
		public const int CHANNEL_TAOBAO = 7; //taobao
		public const int CHANNEL_DIANXIN = 9;
		public const int CHANNEL_BAORUAN = 10;


	    public int	pay_channel_id; 
	    /// <summary>
	    /// Only channel_name and description carry presence flags; channel_url has none.
	    /// </summary>
	    public bool	has_channel_name;
	    public string	channel_name; 
	    public string	channel_url; 
	    public bool	has_description;
	    public string	description; 

		/// <summary>
		/// Static registry keyed by pay_channel_id, holding at most one channel per id. It is
		/// filled only through ResetPayChannels and AddPayChannel.
		/// </summary>
		private static Dictionary<int,PayChannel> totalDict = new Dictionary<int,PayChannel>();
		/// <summary>
		/// The parsed channel is not added to totalDict; callers pass it to AddPayChannel or
		/// ResetPayChannels to make it findable by id.
		/// </summary>
		public static PayChannel ParseFrom(byte[] buf, int offset, int size)
		{
			PayChannel payChannel = new PayChannel();
			int off = offset;
			while (off < offset + size)
			{
				int headerLength = ProtoBasic.GetHeaderLength(buf, off);
				int fieldNum = ProtoBasic.GetFieldNum(buf, off);
				WireType wireType = ProtoBasic.GetWireType(buf, off);
				off += headerLength;
				switch (fieldNum)
				{
				case 1:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						payChannel.pay_channel_id = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 2:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return payChannel;
						}
						payChannel.channel_name = ProtoBasic.GetString(buf, off, nLen);
						payChannel.has_channel_name = true;
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 3:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return payChannel;
						}
						payChannel.channel_url = ProtoBasic.GetString(buf, off, nLen);
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 4:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return payChannel;
						}
						payChannel.description = ProtoBasic.GetString(buf, off, nLen);
						payChannel.has_description = true;
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				default:
					return payChannel;	
				}
			}

			return payChannel;
		}


		/// <summary>
		/// Clearing first means channels missing from the new list drop out of the registry. When
		/// the list repeats an id, the later entry wins through AddPayChannel. A null list throws
		/// when foreach starts.
		/// </summary>
		public static void ResetPayChannels(List<PayChannel> channels)
		{
			totalDict.Clear();
			foreach(PayChannel channel in channels){
				AddPayChannel(channel);
			}
		}

		/// <summary>
		/// Adding an id that is already present replaces the stored channel rather than throwing,
		/// as Dictionary.Add alone would.
		/// </summary>
		public static void AddPayChannel(PayChannel newChannel){
			if (totalDict.ContainsKey(newChannel.pay_channel_id)){
				totalDict[newChannel.pay_channel_id] = newChannel;
				return;
			}
			totalDict.Add(newChannel.pay_channel_id,newChannel);
		}


		/// <summary>
		/// Returns null for an id not registered, so callers must check the result before use.
		/// </summary>
		public static PayChannel GetPayChannelByID(int id){
			if (totalDict.ContainsKey(id)){
				return totalDict[id];
			}
			return null;
		}

		/// <summary>
		/// The sale-channel checks come first and override the per-id rules. Under Wiyun, Liantong
		/// or Baoruan only the matching single channel id is available, whatever the runtime
		/// platform.
		/// </summary>
		public bool IsAvailableForThisPlatform{
			get {
				if(AnalysisManager.Instance.saleChannel == AnalysisManager.SaleChannelName.Wiyun){
					return this.pay_channel_id == CHANNEL_WEIYUN_SMS;
				}
				if(AnalysisManager.Instance.saleChannel == AnalysisManager.SaleChannelName.Liantong){
					return this.pay_channel_id == CHANNEL_UNICOM_SMS;
				}
				if (AnalysisManager.Instance.saleChannel == AnalysisManager.SaleChannelName.Baoruan) {
					return this.pay_channel_id == CHANNEL_BAORUAN;
				}
				// Under any other sale channel, availability depends on the channel id.
				// CHANNEL_UNICOM_SMS and CHANNEL_BAORUAN reach the default case here and are
				// unavailable, while CHANNEL_WEIYUN_SMS is still allowed on Android.
				switch(this.pay_channel_id){
				case CHANNEL_WEB_ALIPAY:
					return AnalysisManager.Instance.saleChannel != AnalysisManager.SaleChannelName.AppStore;
				case CHANNEL_ANDROID_ALIPAY:
					// The Windows editor counts as Android and the macOS editor as iPhone, so
					// these channels can be shown while running in the editor.
					return UnityEngine.Application.platform == RuntimePlatform.Android || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor;
				case CHANNEL_IOS_IAP:
					return UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == RuntimePlatform.OSXEditor;
				case CHANNEL_WEIYUN_SMS:
					return UnityEngine.Application.platform == RuntimePlatform.Android || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor;
				case CHANNEL_IOS_ALIPAY:
					// The iOS-side channel needs both a non-AppStore sale channel and an iPhone or
					// macOS editor platform. For example, an AppStore build on iPhone gets false.
					return AnalysisManager.Instance.saleChannel != AnalysisManager.SaleChannelName.AppStore && (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == RuntimePlatform.OSXEditor);
				case CHANNEL_TAOBAO:
					return AnalysisManager.Instance.saleChannel != AnalysisManager.SaleChannelName.AppStore;
				case CHANNEL_DIANXIN:
					// Requires both an Android-like platform and the Dianxin sale channel.
					return (UnityEngine.Application.platform == RuntimePlatform.Android || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor) && AnalysisManager.Instance.saleChannel == AnalysisManager.SaleChannelName.Dianxin;

				default:
					return false;
				}
			}
		}
	}

	/// <summary>
	/// A keyed device attribute holding exactly one typed value, chosen by which constructor was
	/// used. It is serialized by GetData.
	/// </summary>
	public class DeviceInfo
	{  
	    public string	key; 
	    public bool	has_attr_integer; 
	    public int	attr_integer;
	    public bool	has_attr_long; 
	    public long	attr_long; 
	    public bool	has_attr_str; 
	    public string	attr_str; 
	    public bool	has_attr_bool; 
	    public bool	attr_bool; 
	    public bool	has_attr_float; 
	    public float	attr_float; 
	    public bool	has_attr_double; 
	    public double	attr_double;
	    public bool	has_attr_bytes; 
	    public byte[]	attr_bytes;

		/// <summary>
		/// Each constructor sets key, one value and that value's flag. C# picks the overload from
		/// the argument's static type: 5 goes to int, 5L to long, 5f to float, 5.0 to double and
		/// true to bool.
		/// </summary>
		public DeviceInfo(string key, int attr_intger){
			this.key = key;
			has_attr_integer = true;
			this.attr_integer = attr_intger;
		}

		public DeviceInfo(string key, long attr_long){
			this.key = key;
			has_attr_long = true;
			this.attr_long = attr_long;
		}
		public DeviceInfo(string key, string attr_str){
			this.key = key;
			has_attr_str = true;
			this.attr_str = attr_str;
		}
		public DeviceInfo(string key, bool attr_bool){
			this.key = key;
			has_attr_bool = true;
			this.attr_bool = attr_bool;
		}
		public DeviceInfo(string key, float attr_float){
			this.key = key;
			has_attr_float = true;
			this.attr_float = attr_float;
		}
		public DeviceInfo(string key, double attr_double){
			this.key = key;
			has_attr_double = true;
			this.attr_double = attr_double;
		}
		public DeviceInfo(string key, byte[] bytes){
			this.key = key;
			has_attr_bytes = true;
			this.attr_bytes = bytes;
		}

		/// <summary>
		/// Writes key as field 1, then only the first set value in the order integer, long, string,
		/// bool, float, double, bytes. Each type uses its own field number, 2 to 8. After any
		/// single constructor exactly one flag is set, so the output has two fields.
		/// </summary>
		public byte[] GetData(){
			ProtoBuffer buffer = new ProtoBuffer();
			buffer.AddBytes(ProtoBasic.EncoderBody(1,key));
			if (has_attr_integer){
				buffer.AddBytes(ProtoBasic.EncoderBody(2,attr_integer));
				return buffer.GetData();
			}else if (has_attr_long){
				buffer.AddBytes(ProtoBasic.EncoderBody(3,attr_long));
				return buffer.GetData();
			}else if (has_attr_str){
				buffer.AddBytes(ProtoBasic.EncoderBody(4,attr_str));
				return buffer.GetData();
			}else if (has_attr_bool){
				// The bool is written through the int overload as 1 or 0.
				buffer.AddBytes(ProtoBasic.EncoderBody(5,attr_bool?1:0));
				return buffer.GetData();
			}else if (has_attr_float){
				buffer.AddBytes(ProtoBasic.EncoderBody(6,attr_float));
				return buffer.GetData();
			}else if (has_attr_double){
				buffer.AddBytes(ProtoBasic.EncoderBody(7,attr_double));
				return buffer.GetData();
			}else if (has_attr_bytes){
				buffer.AddBytes(ProtoBasic.EncoderBody(8,attr_bytes));
				return buffer.GetData();
			}else{
				// Reached only if every flag has been cleared through the public fields after
				// construction.
				throw new System.Exception("NULL");
			}

		}
	}

    /// <summary>
    /// One mail message, possibly carrying a CGift, parsed from field numbers 1 to 9 and encoded by
    /// GetData.
    /// </summary>
    public class Mail
    {
        public string mail_id;
        public string sender;
        public string receiver;
        public string title;
		/// <summary>
		/// Controls whether GetData writes content. ParseFrom sets it when field 5 arrives, but
		/// neither constructor does.
		/// </summary>
		public bool hasContent;
        public string content;
        public int read_or_not;
        public long time;

		/// <summary>
		/// with_gift comes from field 8 as a yes/no flag, while has_Gigt and gift come from the
		/// embedded field 9. The two are set independently.
		/// </summary>
		public bool with_gift;
		public bool has_Gigt;
		public CGift gift;

		public Mail()
		{
		}

		public Mail
		(string mail_id, string sender, string receiver, string title ,int read_or_not, long time)
		{
			this.mail_id = mail_id;
			this.sender = sender;
			this.receiver = receiver;
			this.title = title;
			this.read_or_not = read_or_not;
			this.time = time;
		}

		/// <summary>
		/// Although this overload takes content, it leaves hasContent false, so GetData omits
		/// content unless the caller also sets the flag.
		/// </summary>
		public Mail
		(string mail_id, string sender, string receiver, string title ,string content, int read_or_not, long time)
		{
			this.mail_id = mail_id;
			this.sender = sender;
			this.receiver = receiver;
			this.title = title;
			this.content = content;
			this.read_or_not = read_or_not;
			this.time = time;
		}

		/// <summary>
		/// Writes fields 1 to 7 in order, with field 5 only when hasContent is true. Fields 8 and 9
		/// (gift data) are never written, so parsing this output gives with_gift false and gift
		/// null.
		/// </summary>
		public byte[] GetData()
		{
			ProtoBuffer buffer = new ProtoBuffer();
			buffer.AddBytes(ProtoBasic.EncoderBody(1, mail_id));
			buffer.AddBytes(ProtoBasic.EncoderBody(2, sender));
			buffer.AddBytes(ProtoBasic.EncoderBody(3, receiver));
			buffer.AddBytes(ProtoBasic.EncoderBody(4, title));
			if (hasContent)
			{
				buffer.AddBytes(ProtoBasic.EncoderBody(5, content));
			}
			buffer.AddBytes(ProtoBasic.EncoderBody(6, read_or_not));
			buffer.AddBytes(ProtoBasic.EncoderBody(7, time));

			return buffer.GetData();
		}

		/// <summary>
		/// Same parsing pattern as Trade.ParseFrom; field numbers outside 1 to 9 stop the loop and
		/// return the mail as filled so far.
		/// </summary>
		public static Mail ParseFrom(byte[] buf, int offset, int size)
		{
			Mail mail = new Mail();
			int off = offset;
			while (off < offset + size)
			{
				int headerLength = ProtoBasic.GetHeaderLength(buf, off);
				int fieldNum = ProtoBasic.GetFieldNum(buf, off);
				WireType wireType = ProtoBasic.GetWireType(buf, off);
				off += headerLength;
				switch (fieldNum)
				{
				case 1:
					if (wireType == WireType.Length_delimited)
					{
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return mail;
						}
						mail.mail_id = ProtoBasic.GetString(buf, off, nLen);
					    off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 2:
					if (wireType == WireType.Length_delimited)
					{
					    int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
					    int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return mail;
						}
						mail.sender = ProtoBasic.GetString(buf, off, nLen);
					    off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 3:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return mail;
						}
						mail.receiver = ProtoBasic.GetString(buf, off, nLen);
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 4:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return mail;
						}
						mail.title = ProtoBasic.GetString(buf, off, nLen);
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 5:
					if (wireType == WireType.Length_delimited)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int nLen = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (nLen < 0 || nLen > offset + size - off)
						{
unity.Debug.LogError("error");
							return mail;
						}
						mail.content = ProtoBasic.GetString(buf, off, nLen);
						mail.hasContent = true;
						off += nLen;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 6:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						mail.read_or_not = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 7:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						// time is read as a long, matching the long written by GetData as field 7.
						long iValue = ProtoBasic.GetLong(buf, off);
						off += vLen;
						mail.time = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;

				case 8:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						// Any nonzero varint counts as having a gift; for example 0 gives false
						// and both 1 and 2 give true.
						if(iValue == 0)
						{
							mail.with_gift = false;
						}
						else 
						{
							mail.with_gift = true;
						}
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				// Field 9 is read as a varint byte count followed by that many bytes of an
				// embedded CGift. The count is bounds-checked like a string length before
				// CGift.ParseFrom parses only that sub-range.
				case 9:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						if (iValue < 0 || iValue > offset + size - off)
						{
unity.Debug.LogError("error");
							return mail;
						}
						mail.has_Gigt = true;
						mail.gift = CGift.ParseFrom(buf,off,iValue);
						// Example: offset 0, size 30, off 10 after the count, and iValue 12. CGift
						// reads bytes 10 to 21, then off moves to 22 and the loop continues with
						// the next field.
						off += iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				default:
					return mail;	
				}
			}

			return mail;
		}

    }

	//接受奖励
	public class RewardSetting
	{
		/// <summary>
		/// Reward settings filled by ParseFrom from twelve int varint fields, numbered 1 to 12 in
		/// the order the fields are declared here. A field absent from the input stays 0.
		/// </summary>
		public int	daily_max_money;
		public int	daily_max_exp;
		public int	login_money;
		public int	login_exp;
		public int login_speaker;
		public int	hook_money;
		public int	hook_exp;
		public int hook_interval;

		public int weibo_base_money;
		public int weibo_base_exp;
		public int weibo_fan_money;
		public int weibo_fan_max_money;

		/// <summary>
		/// Every case reads an int varint and stores it; a wrong wire type logs an error without
		/// storing a value. The method returns the settings parsed so far once the range ends or an
		/// unknown field number appears.
		/// </summary>
		public static RewardSetting ParseFrom(byte[] buf, int offset, int size)
		{
			RewardSetting rewardSetting = new RewardSetting();
			int off = offset;
			while (off < offset + size)
			{
				int headerLength = ProtoBasic.GetHeaderLength(buf, off);
				int fieldNum = ProtoBasic.GetFieldNum(buf, off);
				WireType wireType = ProtoBasic.GetWireType(buf, off);
				off += headerLength;
				switch (fieldNum)
				{
				case 1:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.daily_max_money = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 2:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.daily_max_exp = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 3:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.login_money = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 4:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.login_exp = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;

				// Field 5 is login_speaker, so the hook_ values occupy fields 6 to 8 and the
				// weibo_ values fields 9 to 12.
				case 5:
						if (wireType == WireType.Varint)
						{
							int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
							int iValue = ProtoBasic.GetInt(buf, off);
							off += vLen;
							rewardSetting.login_speaker = iValue;
						}
						else
						{
unity.Debug.LogError("error");
						}
						break;

				case 6:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.hook_money = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 7:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.hook_exp = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 8:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.hook_interval = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 9:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.weibo_base_money = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 10:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.weibo_base_exp = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 11:
					if (wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.weibo_fan_money = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;
				case 12:
					if(wireType == WireType.Varint)
					{
						int vLen = ProtoBasic.GetVarintDataLeng(buf, off);
						int iValue = ProtoBasic.GetInt(buf, off);
						off += vLen;
						rewardSetting.weibo_fan_max_money = iValue;
					}
					else
					{
unity.Debug.LogError("error");
					}
					break;

				// As in the other parsers, field numbers outside 1 to 12 end parsing rather than
				// being skipped.
				default:
					return rewardSetting;
				}
			}

			return rewardSetting;
		}
	}
}
