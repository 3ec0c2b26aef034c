/*
 * Defines message classes that turn server replies into objects and turn client commands into
 * bytes, using a protobuf-style wire format. Reply classes have a static ParseFrom that walks a
 * slice of a byte array one field at a time. It uses ProtoBasic to read each header's length,
 * field number and wire type, then reads either a varint or a length-prefixed payload. Nested
 * messages go to their own ParseFrom with just their sub-slice. Optional fields pair a value with
 * a has flag that is set when the field is read, while result-style fields have no flag and keep
 * their default when absent. Command classes take values through constructors or setters, and
 * their GetData appends encoded fields to a fresh ProtoBuffer in field-number order.
 */
using System;
using Proto.Basic;
using UnityEngine;
using System.Collections.Generic;
using Proto.Model;

namespace Proto.FenmeTo {

    /// <summary>
    /// Reply to a trade check. result is filled from field 1 when it is present but has no flag, so
    /// an absent field reads as 0. Each of the other five members pairs a value with a has flag
    /// that is set only when that field was decoded.
    /// </summary>
    public class SCheckTradeResult {
        public int result;

        /// <summary>
        /// has_trade turns true only after field 2 passed the length check and Trade.ParseFrom ran
        /// on its sub-slice.
        /// </summary>
        public bool has_trade;
        public Trade trade;

        public bool has_currency_type;
        public int currency_type;

        public bool has_added_currency_count;
        public long added_currency_count;

        public bool has_current_currency_count;
        public long current_currency_count;

        public bool has_gift;
        public CGift gift;

        /// <summary>
        /// Reads fields from buf[offset, offset + size) until position reaches the slice end. The
        /// returned instance may be only partly filled, because an unknown field number or a bad
        /// length ends parsing early without telling the caller.
        /// </summary>
        public static SCheckTradeResult ParseFrom(byte[] buf, int offset, int size) {
            SCheckTradeResult instance = new SCheckTradeResult();

            int position = offset;

            // The bound is the slice end, not buf.Length, so bytes that follow this message in a
            // shared buffer are never read as its fields.
            while (position < offset + size) {
                // Header length, field number and wire type are all read at the same position
                // before it moves. Position must then skip exactly headerLen bytes so that the
                // payload read starts on its first byte.
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        // The varint's byte length is taken separately from its value because
                        // GetInt only decodes it. Adding varintLength to position lands on the
                        // next header.
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 2: //Trade trade
                    if (wiretype == WireType.Length_delimited) {
                        // A length-delimited field starts with a varint length prefix. After the
                        // prefix is skipped, position points at the first payload byte and
                        // strLength holds the payload size.
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        // Rejects a length that is negative or that runs past either the message
                        // slice or the whole buffer. Example: offset 0, size 10, position 4 after
                        // the prefix and strLength 7 gives 7 > 6, so the method logs and returns
                        // what it has so far. A strLength of 6 would pass and end exactly at the
                        // slice end.
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        // The nested Trade parses only its own strLength bytes, so its loop stops
                        // at its sub-slice end. Position then skips those bytes regardless of how
                        // much Trade used.
                        instance.trade = Trade.ParseFrom(buf, position, strLength);
                        instance.has_trade = true;
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 3: //int32 currency_type
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int data = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.currency_type = data;
                        instance.has_currency_type = true;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 4: //int64 added_currency_count
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        // int64 fields go through GetLong instead of GetInt, so counts beyond the
                        // int range keep their value.
                        long data = ProtoBasic.GetLong(buf, position);
                        position += varintLength;
                        instance.added_currency_count = data;
                        instance.has_added_currency_count = true;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 5: //int64 current_currency_count
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        long data = ProtoBasic.GetLong(buf, position);
                        position += varintLength;
                        instance.current_currency_count = data;
                        instance.has_current_currency_count = true;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 6: //CGift gift
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        // Here the flag is set before the nested parse runs, the reverse of the
                        // trade case above. Both end with flag and value set together.
                        instance.has_gift = true;
                        instance.gift = CGift.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                // Any field number not listed ends parsing and returns the instance as built.
                // Fields that follow an unknown one, even known ones, are therefore dropped.
                default:
                    return instance;
                }
            }

            return instance;
        }
    }


    /// <summary>
    /// Reply carrying a result code and an optional CUserPrivacy. has_pricacy_data is the flag for
    /// privacy_data and is set only when field 2 passed the length check.
    /// </summary>
    public class SPrivacyResult {
        public int result;

        public bool has_pricacy_data;
        public CUserPrivacy privacy_data;

        public static SPrivacyResult ParseFrom(byte[] buf, int offset, int size) {
            SPrivacyResult instance = new SPrivacyResult();

            int position = offset;

            while (position < offset + size) {
                // The same header step as every parser in this file: the tag is read once and
                // position moves past it before the switch looks at the payload.
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 2: //CUserPrivacy privacy_data
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        // If field 2's length fails the check, the method returns with result
                        // possibly set and privacy_data still null.
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.has_pricacy_data = true;
                        instance.privacy_data = CUserPrivacy.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }


    /// <summary>
    /// Reply holding only a result code from field 1. An empty slice yields an instance with result
    /// 0, because the loop body never runs.
    /// </summary>
    public class SEditUserInfoResult {
        public int result;

        public static SEditUserInfoResult ParseFrom(byte[] buf, int offset, int size) {
            SEditUserInfoResult instance = new SEditUserInfoResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                // Only field 1 is known here, so any other field number ends the loop at once and
                // the remaining bytes are ignored.
                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            // Reached when the loop has consumed bytes exactly up to offset + size, or not at all
            // when size is 0.
            return instance;
        }


    }

    /// <summary>
    /// Same single-field layout as SEditUserInfoResult: field 1 is read as a varint int, and
    /// anything else stops parsing.
    /// </summary>
    public class SBingEmailResult {
        public int result;

        public static SBingEmailResult ParseFrom(byte[] buf, int offset, int size) {
            SBingEmailResult instance = new SBingEmailResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }


    /// <summary>
    /// Reply with a result code and an optional string in field 2. hasDownloadURl separates an
    /// absent string, left null, from one that was sent.
    /// </summary>
    public class SRequestBackgroundResult {
        public int result;
        public bool hasDownloadURl;
        public string downloadURl;

        public static SRequestBackgroundResult ParseFrom(byte[] buf, int offset, int size) {
            SRequestBackgroundResult instance = new SRequestBackgroundResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 2: //string downloadURl
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.hasDownloadURl = true;
                        // The string is decoded from exactly strLength bytes at position. A zero
                        // length passes the bounds check and still sets hasDownloadURl.
                        instance.downloadURl = ProtoBasic.GetString(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }


    /// <summary>
    /// Reply holding only a varint result code in field 1, parsed like SEditUserInfoResult.
    /// </summary>
    public class SSubmitWeiboResult {
        public int result;

        public static SSubmitWeiboResult ParseFrom(byte[] buf, int offset, int size) {
            SSubmitWeiboResult instance = new SSubmitWeiboResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }


    /// <summary>
    /// Reply holding only a varint result code in field 1. Any other field number stops parsing.
    /// </summary>
    public class SEditPasswordResult {
        public int result;

        public static SEditPasswordResult ParseFrom(byte[] buf, int offset, int size) {
            SEditPasswordResult instance = new SEditPasswordResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }


    /// <summary>
    /// Reply to an exchange. result and ex_name have no flags, while the source and target types
    /// and amounts, the updated CUser and a CGift each have one. Types are int32 and amounts int64.
    /// </summary>
    public class SExchangeResult {
        public int result;

        public string ex_name;

        public bool has_source_type;
        public int source_type;

        public bool has_source_amount;
        public long source_amount;

        public bool has_target_type;
        public int target_type;

        public bool has_target_amount;
        public long target_amount;

        public bool has_new_user_info;
        public CUser new_user_info;

        public bool has_gift;
        public CGift gift;

        /// <summary>
        /// Each case writes exactly one member, so a field that appears twice on the wire keeps the
        /// last value read.
        /// </summary>
        public static SExchangeResult ParseFrom(byte[] buf, int offset, int size) {
            SExchangeResult instance = new SExchangeResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 2: //string ex_name
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        // ex_name has no flag, so the only sign that it was absent is that it
                        // stays null.
                        instance.ex_name = ProtoBasic.GetString(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 3: //int32 source_type
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int data = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        // The flag is set together with the value, so has_source_type tells a sent
                        // 0 apart from a missing field.
                        instance.has_source_type = true;
                        instance.source_type = data;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 4: //int64 source_amount
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        long data = ProtoBasic.GetLong(buf, position);
                        position += varintLength;
                        instance.has_source_amount = true;
                        instance.source_amount = data;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 5: //int32 target_type
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int data = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.has_target_type = true;
                        instance.target_type = data;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 6: //int64 target_amount
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        long data = ProtoBasic.GetLong(buf, position);
                        position += varintLength;
                        instance.has_target_amount = true;
                        instance.target_amount = data;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 7: //CUser new_user_info
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.has_new_user_info = true;
                        // new_user_info is a full CUser decoded from its own sub-slice of
                        // strLength bytes.
                        instance.new_user_info = CUser.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 8: //CGift gift
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.has_gift = true;
                        instance.gift = CGift.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }


    }

    /// <summary>
    /// Message with a reason string, a money amount without a flag, and an optional exp value.
    /// Field order on the wire does not matter, since each case writes only its own member.
    /// </summary>
    public class SPunish {
        public string reason;
        public int money;

        public bool has_exp;
        public int exp;

        public static SPunish ParseFrom(byte[] buf, int offset, int size) {
            SPunish instance = new SPunish();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //string reason
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        // A bad reason length returns at once, so money and exp that come after it
                        // stay unread and has_exp stays false.
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.reason = ProtoBasic.GetString(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 2: //int32 money
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.money = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 3: //int32 exp
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        // Only exp has a flag here, so a missing money field and a sent 0 look the
                        // same.
                        instance.has_exp = true;
                        instance.exp = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }




    };

    /// <summary>
    /// Message with a type code in field 1 and text in field 2, neither with a flag. An absent
    /// toast stays null and an absent type stays 0.
    /// </summary>
    public class SToast {
        public int type;
        public string toast;

        public static SToast ParseFrom(byte[] buf, int offset, int size) {
            SToast instance = new SToast();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int type
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.type = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 2: //string toast
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.toast = ProtoBasic.GetString(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    };

    /// <summary>
    /// Message with a single varint poster_id in field 1. It is 0 when the field is absent.
    /// </summary>
    public class SPoster {
        public int poster_id;

        public static SPoster ParseFrom(byte[] buf, int offset, int size) {
            SPoster instance = new SPoster();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int poster_id
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.poster_id = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Reply holding only a varint result code in field 1, parsed the same way as the other
    /// single-result replies.
    /// </summary>
    public class SVisitorRegularizeResult {
        public int result;

        public static SVisitorRegularizeResult ParseFrom(byte[] buf, int offset, int size) {
            SVisitorRegularizeResult instance = new SVisitorRegularizeResult();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1://int result
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.result = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }



    /// <summary>
    /// Uses auto-properties instead of fields but keeps the same layout: a day count in field 1 and
    /// three optional CGift values in fields 2 to 4, each with its own Has flag.
    /// </summary>
    public class DailyLoginReward {
        public bool HasDayCount { get; set; }
        public int DayCount { get; set; }

        public bool HasCurrentNormalGift { get; set; }
        public CGift CurrentNormalGift { get; set; }

        public bool HasCurrentVipGift { get; set; }
        public CGift CurrentVipGift { get; set; }

        public bool HasNextVipGift { get; set; }
        public CGift NextVipGift { get; set; }

        public static DailyLoginReward ParseFrom(byte[] buf, int offset, int size) {
            DailyLoginReward instance = new DailyLoginReward();

            int position = offset;

            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1: //int day_count
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int result = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        instance.HasDayCount = true;
                        instance.DayCount = result;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                // Field 2 holds the current normal gift. Fields 3 and 4 follow the same
                // length-delimited path for the current and next VIP gifts.
                case 2:
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        // The flag is set before CGift.ParseFrom runs on the sub-slice of
                        // strLength bytes starting at position.
                        instance.HasCurrentNormalGift = true;
                        instance.CurrentNormalGift = CGift.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 3:
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.HasCurrentVipGift = true;
                        instance.CurrentVipGift = CGift.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                case 4: //CGift next_vip_gift
                    if (wiretype == WireType.Length_delimited) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        int strLength = ProtoBasic.GetInt(buf, position);
                        position += varintLength;
                        if (strLength < 0 || strLength > offset + size - position || strLength > buf.Length - position) {
                            Debug.LogError("error");
                            return instance;
                        }
                        instance.HasNextVipGift = true;
                        instance.NextVipGift = CGift.ParseFrom(buf, position, strLength);
                        position += strLength;
                    } else {
                        Debug.LogError("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    }



    //////////////////////////////////////////////////////
    ///  commands

    public class ULogin {
        public string username;
        public string token;
        /// <summary>
        /// Stores both values as given; GetData encodes them later.
        /// </summary>
        public ULogin(string username, string token) {
            this.username = username;
            this.token = token;
        }
        /// <summary>
        /// Writes username as field 1 and then token as field 2 with no presence check, so both are
        /// passed to EncoderBody even when null or empty.
        /// </summary>
        public byte[] GetData() {
            // A new ProtoBuffer is made on each call, so GetData can be called again and rebuilds
            // the bytes from the current field values.
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, username));
            buffer.AddBytes(ProtoBasic.EncoderBody(2, token));
            return buffer.GetData();
        }
    };
    /// <summary>
    /// Command that asks for one user's account attributes. username goes in field 1 and the
    /// requested attribute codes go as a byte array in field 2.
    /// </summary>
    public class UUserInfo {
        public string username;

        /// <summary>
        /// Filled once by the static constructor. It lists every attribute code added there, in
        /// that order, ending with the four literal values.
        /// </summary>
        public static readonly List<byte> ATTR_ALL_INFO;

        /// <summary>
        /// The field initializer for attr runs before this body, so the passed list replaces the
        /// default empty one. It must not be null, since GetData reads attr.Count.
        /// </summary>
        public UUserInfo(string username, List<byte> attr) {
            this.username = username;
            this.attr = attr;
        }

        /// <summary>
        /// The runtime runs a static constructor before the first use of UUserInfo, so
        /// ATTR_ALL_INFO is built before any instance or reader sees it. Each cast to byte keeps
        /// only the low 8 bits of the enum value.
        /// </summary>
        static UUserInfo() {
            List<byte> attr = new List<byte>();
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_USERNAME);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_PHONE_NUM);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_REAL_NAME);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_ID_NUMBER);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_ID_PIC_A);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_ID_PIC_B);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_NICKNAME);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_LEVEL);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_EXP);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_SEX);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_LOCATION);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_AVATAR_ID);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_AUTHENTICATED);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_ALIPAY_CODE);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_REGISTER_CHANNEL);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_ACCOUNT_TYPE);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_CLIENT_VERSION);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_COIN_COUNT);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_LUCK);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_LUCK_EVAL_COUNT);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_HB_CASH_COUNT);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_IS_VIP);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_DIAMOND_COUNT);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_RB_PHONE_FEE_COUNT);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_WECHAT_ID);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_DDZ_CHAMPIONS);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_DDZ_RUNNER_UPS);
            attr.Add((byte)AccountInfoAttr.ACCOUNT_INFO_ANDRODID_APP_ID);
            // These four codes are added as plain numbers rather than as AccountInfoAttr members.
            attr.Add((byte)29);
            attr.Add((byte)30);
            attr.Add((byte)31);
            attr.Add((byte)32);
            ATTR_ALL_INFO = attr;
        }
        /// <summary>
        /// Default empty list; the constructor above replaces it with the caller's list.
        /// </summary>
        public List<byte> attr = new List<byte>();
        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, username));
            // An empty attribute list leaves field 2 out entirely instead of sending a zero-length
            // byte field.
            if (attr.Count > 0) {
                buffer.AddBytes(ProtoBasic.EncoderBody(2, attr.ToArray()));
            }
            return buffer.GetData();
        }
    };
    /// <summary>
    /// Carries no fields and has no GetData, so it holds nothing to encode.
    /// </summary>
    public class UShowRooms {
        public UShowRooms() {
        }
    };

    /// <summary>
    /// Like UShowRooms, it has only an empty constructor and no payload.
    /// </summary>
    public class URequestGift {
        public URequestGift() {
        }
    };

    /// <summary>
    /// Holds no data and defines no GetData.
    /// </summary>
    public class UChatServerAddr {
        public UChatServerAddr() {
        }
    };

    /// <summary>
    /// Holds no data and defines no GetData.
    /// </summary>
    public class UCommodityList {
        public UCommodityList() {
        }
    };

    /// <summary>
    /// Holds no data and defines no GetData.
    /// </summary>
    public class UMyBag {
        public UMyBag() {
        }
    };

    /// <summary>
    /// Purchase command. Name, count, time unit and currency type are always sent, while a receiver
    /// is sent only when the five-argument constructor set it.
    /// </summary>
    public class UBuyCommodity {
        public string cname;
        public int count;
        /**
       * 若receiver无,购买者为自己
       */
        public bool has_receiver;
        public string reveiver;
        public int time_unit;
        public int currency_type;

        public UBuyCommodity(string cname, int count, int time_unit, int currency_type) {
            this.cname = cname;
            this.count = count;
            this.time_unit = time_unit;
            this.currency_type = currency_type;
        }

        /// <summary>
        /// Chains to the four-argument constructor first, then records the receiver and sets
        /// has_receiver. A null receiver still sets the flag.
        /// </summary>
        public UBuyCommodity(string cname, int count, string receiver, int time_unit, int currency_type)
            : this(cname, count, time_unit, currency_type) {
            this.reveiver = receiver;
            this.has_receiver = true;
        }

        /// <summary>
        /// Fields are written in number order 1, 2, optional 3, 4, 5. Leaving out 3 leaves a gap in
        /// the numbering rather than shifting the later fields.
        /// </summary>
        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, cname));
            // count, time_unit and currency_type use the int overload of EncoderBody, and cname
            // and reveiver use the string overload.
            buffer.AddBytes(ProtoBasic.EncoderBody(2, count));
            if (has_receiver) {
                buffer.AddBytes(ProtoBasic.EncoderBody(3, reveiver));
            }
            buffer.AddBytes(ProtoBasic.EncoderBody(4, time_unit));
            buffer.AddBytes(ProtoBasic.EncoderBody(5, currency_type));
            return buffer.GetData();
        }
    };

    /// <summary>
    /// Command that writes cname, count and use_or_not as fields 1 to 3, all unconditionally and in
    /// that order.
    /// </summary>
    public class UUseCommodity {
        public string cname;
        public int count;
        public int use_or_not;

        public UUseCommodity(string cname, int count, int use_or_not) {
            this.cname = cname;
            this.count = count;
            this.use_or_not = use_or_not;
        }

        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, cname));
            buffer.AddBytes(ProtoBasic.EncoderBody(2, count));
            buffer.AddBytes(ProtoBasic.EncoderBody(3, use_or_not));
            return buffer.GetData();
        }
    };

    /// <summary>
    /// Command with one int64 room id in field 1. EncoderBody is called with a long here, so the
    /// long overload is chosen.
    /// </summary>
    public class UChooseRoom {
        public long room_id;
        public UChooseRoom(long room_id) {
            this.room_id = room_id;
        }

        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, room_id));
            return buffer.GetData();
        }
    }

    /// <summary>
    /// Has no fields and no GetData.
    /// </summary>
    public class ULeaveRoom {
        public ULeaveRoom() {
        }
    }
    /// <summary>
    /// Has no fields and no GetData.
    /// </summary>
    public class ULeaveHall {
        public ULeaveHall() {
        }
    };

    /// <summary>
    /// Holds a single timestamp and can both encode it with GetData and decode it with ParseFrom,
    /// as field 1 either way.
    /// </summary>
    public class UHBRes {
        public long timestamp;
        /// <summary>
        /// Parameterless constructor used by ParseFrom. timestamp starts at 0 and stays 0 if field
        /// 1 is absent.
        /// </summary>
        public UHBRes() {
        }

        public UHBRes(long time_stamp) {
            timestamp = time_stamp;
        }
        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, timestamp));
            return buffer.GetData();
        }
        public static UHBRes ParseFrom(byte[] buf, int offset, int size) {
            UHBRes instance = new UHBRes();

            int position = offset;

            // Walks the slice like the reply parsers, stopping at the slice end or at the first
            // unknown field number.
            while (position < offset + size) {
                int headerLen = ProtoBasic.GetHeaderLength(buf, position);
                int fieldnum = ProtoBasic.GetFieldNum(buf, position);
                WireType wiretype = ProtoBasic.GetWireType(buf, position);

                position += headerLen;

                switch (fieldnum) {
                case 1://int64 timestamp
                    if (wiretype == WireType.Varint) {
                        int varintLength = ProtoBasic.GetVarintDataLeng(buf, position);
                        long result = ProtoBasic.GetLong(buf, position);
                        position += varintLength;
                        instance.timestamp = result;
                    } else {
                        // Unlike the other parsers here, a wrong wire type throws instead of
                        // logging, so callers see the failure as an exception.
                        throw new Exception("error");
                    }
                    break;
                default:
                    return instance;
                }
            }

            return instance;
        }
    };

    /// <summary>
    /// Has no fields and no GetData.
    /// </summary>
    public class UHallData {
        public UHallData() {
        }
    }

    /// <summary>
    /// Has no fields and no GetData.
    /// </summary>
    public class URoomData {
        public URoomData() {
        }
    }
    /// <summary>
    /// Sends a list of DeviceInfo as repeated field 1. Each entry holds the bytes from that
    /// DeviceInfo's own GetData.
    /// </summary>
    public class UDeviceInfo {
        public List<DeviceInfo> device_infos;

        public UDeviceInfo(List<DeviceInfo> infos) {
            this.device_infos = infos;
        }

        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            // Writes one field per list entry, in list order. An empty list gives an empty
            // payload, and a null list throws when the foreach starts.
            foreach (DeviceInfo dev_info in device_infos) {
                buffer.AddBytes(ProtoBasic.EncoderBody(1, dev_info.GetData()));
            }
            return buffer.GetData();
        }
    }

    /// <summary>
    /// Reward request with two optional values. Each has flag is set only through its setter, so a
    /// fresh instance encodes to no fields.
    /// </summary>
    public class URequestReward {
        public bool has_money;
        public int money;

        public bool has_exp;
        public int exp;

        public URequestReward() { }

        /// <summary>
        /// Returns this so that calls can be chained. For example, new
        /// URequestReward().SetMoney(100).SetExp(5) encodes field 1 as 100 and field 2 as 5.
        /// </summary>
        public URequestReward SetMoney(int money) {
            has_money = true;
            this.money = money;
            return this;
        }

        public URequestReward SetExp(int exp) {
            has_exp = true;
            this.exp = exp;
            return this;
        }

        /// <summary>
        /// Writes money before exp when both are set. A value of 0 given through a setter is still
        /// sent, because presence is tracked by the flag and not by the value.
        /// </summary>
        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            if (has_money) {
                buffer.AddBytes(ProtoBasic.EncoderBody(1, money));
            }
            if (has_exp) {
                buffer.AddBytes(ProtoBasic.EncoderBody(2, exp));
            }

            return buffer.GetData();
        }
    }

    /// <summary>
    /// Wraps one CUserPrivacy and sends its encoded bytes as nested field 1. privacy_data must be
    /// non-null before GetData is called, since GetData calls privacy_data.GetData.
    /// </summary>
    public class USubmitPrivacy {
        public CUserPrivacy privacy_data;

        public USubmitPrivacy(CUserPrivacy data) {
            privacy_data = data;
        }

        public byte[] GetData() {
            ProtoBuffer buffer = new ProtoBuffer();
            buffer.AddBytes(ProtoBasic.EncoderBody(1, privacy_data.GetData()));
            return buffer.GetData();
        }
    }
};
