/*
 * Serializes 31 packet and data classes to and from the protobuf wire format by implementing
 * protobuf-net's TypeModel. A static table gives each class a key from 0 to 30. GetKeyImpl looks
 * up that key, and Serialize and Deserialize switch on it to reach a Write/Read pair overloaded
 * for that class. Each Write emits fields in ascending field-number order and leaves out zero,
 * false and null scalars, except the two dates in CAchiveData. Child objects are nested as
 * length-prefixed sub-items, and list entries repeat the field header. Each Read loops over field
 * headers, creates its object lazily or merges into one passed in, and skips unknown fields.
 */
using System;
using ProtoBuf.Meta;
using System.Collections.Generic;
using PacketModel;
                                            
/// <summary>
/// The protobuf-net base class drives the three protected overrides at the end of the class. It
/// asks GetKeyImpl for a type's key, then passes that key back to Serialize or Deserialize. Every
/// other member is a private static Write/Read overload picked at compile time by the argument
/// type, so nested objects recurse through the same set of overloads.
/// </summary>
public sealed class DataSerializer : TypeModel {
    /// <summary>
    /// Maps an exact runtime Type to its key. The capacity of 31 equals the number of entries added
    /// below, so the dictionary never has to grow. Because lookup is by exact Type, a class derived
    /// from one of these has no entry and gets -1 from GetKeyImpl.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>(31);
    /// <summary>
    /// Fills the table once, before the model first uses it. Each number here must equal the case
    /// number for the same class in both Serialize and Deserialize. For example, CMailData is 20
    /// here, and case 20 casts to CMailData in both switches. Adding a class means a new entry, a
    /// new case in each switch, and a Write/Read pair. A Type added twice makes Dictionary.Add
    /// throw, which would fail the type initializer.
    /// </summary>
    static DataSerializer() {
        knownTypes.Add(typeof(CHeartData), 0);
        knownTypes.Add(typeof(CGuildPacket), 1);
        knownTypes.Add(typeof(CBuildData), 2);
        knownTypes.Add(typeof(CBuildPacket), 3);
        knownTypes.Add(typeof(CAchiveData), 4);
        knownTypes.Add(typeof(CUserAchiveData), 5);
        knownTypes.Add(typeof(CEnemyData), 6);
        knownTypes.Add(typeof(CEnemyPacket), 7);
        knownTypes.Add(typeof(CKnightInfo), 8);
        knownTypes.Add(typeof(CGuildKnightList), 9);
        knownTypes.Add(typeof(CPvpRankData), 10);
        knownTypes.Add(typeof(CPvpRankPacket), 11);
        knownTypes.Add(typeof(CEquipItemData), 12);
        knownTypes.Add(typeof(CEquipItemPacket), 13);
        knownTypes.Add(typeof(CFriendData), 14);
        knownTypes.Add(typeof(CFriendPacket), 15);
        knownTypes.Add(typeof(CGameItemData), 16);
        knownTypes.Add(typeof(CGameItemPacket), 17);
        knownTypes.Add(typeof(CKnightData), 18);
        knownTypes.Add(typeof(CKnightPacket), 19);
        knownTypes.Add(typeof(CMailData), 20);
        knownTypes.Add(typeof(CMailPacket), 21);
        knownTypes.Add(typeof(CStageClearPacket), 22);
        knownTypes.Add(typeof(CScoreData), 23);
        knownTypes.Add(typeof(CStageScorePacket), 24);
        knownTypes.Add(typeof(CWeeklyKnight), 25);
        knownTypes.Add(typeof(CStageStartPacket), 26);
        knownTypes.Add(typeof(CUserGameData), 27);
        knownTypes.Add(typeof(CUserDataPacket), 28);
        knownTypes.Add(typeof(CRewardData), 29);
        // Keys run densely from 0 to 30 with no gaps, matching the 31 cases in each switch below.
        knownTypes.Add(typeof(CUserRewardPacket), 30);
        
    }
    /// <summary>
    /// Writes a CHeartData as at most two varint fields: Count under field 1 and ChargeTime under
    /// field 2. Zero values produce no bytes. With Count = 3 and ChargeTime = 0, the output is
    /// header byte 0x08 ((1 &lt;&lt; 3) | 0) then 0x03, and nothing for field 2. Serialize calls it
    /// for a top-level object, and Write(CGuildPacket) calls it for each heartDataList element
    /// inside a sub-item.
    /// </summary>
    private static void Write(CHeartData value, ProtoBuf.ProtoWriter dest) {
        // Only the exact class is accepted. For a derived object, ThrowUnexpectedSubtype throws
        // rather than writing the base fields and dropping the derived ones. A null value fails
        // earlier, at GetType.
        if (value.GetType() != typeof(CHeartData)) ThrowUnexpectedSubtype(typeof(CHeartData), value.GetType());
        if (value.@Count != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Count, dest); }
        // ChargeTime is 64-bit, so it is compared with 0L and written with WriteInt64. The Read
        // below must use ReadInt64 for field 2 to match.
        if (value.@ChargeTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@ChargeTime, dest); }
    }
    /// <summary>
    /// Returns the object the fields were read into. If value is non-null, fields are merged into
    /// it and only fields present on the wire change. If value is null, a new CHeartData is created
    /// as soon as the first field header arrives. The result is never null, because the check after
    /// the loop creates an object when no field came at all.
    /// </summary>
    private static CHeartData Read(CHeartData value, ProtoBuf.ProtoReader source) {
        int num;
        // ReadFieldHeader returns 0 at the end of the input, or at the end of the enclosing
        // sub-item when this call is nested. That is what stops the loop without knowing the
        // length here.
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    // The new instance is registered with the reader through NoteObject right
                    // after creation, before any further reading, so the reader's object tracking
                    // holds it. Every case repeats this guard because the first field to arrive
                    // may be any of them.
                    ProtoBuf.ProtoReader.NoteObject(value = new CHeartData(), source);
                }
                // A field number seen twice simply overwrites, so the last occurrence wins. For
                // example, Count 3 then Count 5 leaves 5.
                value.@Count = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CHeartData(), source);
                }
                value.@ChargeTime = source.ReadInt64();
                break;
            // An unknown field number, such as a field 3 not listed here, still causes the object
            // to be created. SkipField then consumes its payload according to the wire type, so
            // the loop resumes at the next header instead of losing sync.
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CHeartData(), source);
                }
                source.SkipField();
                break;
        }
        // An empty message never enters the loop body. For example, Write produces no bytes when
        // Count and ChargeTime are both 0. This fallback turns such a message into a fresh
        // CHeartData instead of null.
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CHeartData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes 23 scalar fields numbered 1 to 23, then heartDataList under field 100 and
    /// paramDataList under field 101. Numbers 24 to 99 are not used. Field numbers are the contract
    /// with whatever reads the bytes, and the Read below relies on exactly these numbers and value
    /// widths. Fields 8, 11, 18 and 22 are 64-bit; the rest are 32-bit.
    /// </summary>
    private static void Write(CGuildPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CGuildPacket)) ThrowUnexpectedSubtype(typeof(CGuildPacket), value.GetType());
        // Int32 values are written as plain varints without zigzag. Under standard protobuf
        // encoding a negative value is sign-extended to 64 bits and takes ten bytes; for example,
        // -1 becomes nine 0xFF bytes then 0x01. Non-negative values below 128 take one byte.
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.@_level != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_level, dest); }
        if (value.@_exp != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_exp, dest); }
        if (value.@_gold != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_gold, dest); }
        if (value.@_cash != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_cash, dest); }
        if (value.@_coin != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_coin, dest); }
        if (value.@_dungeonTicket != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_dungeonTicket, dest); }
        // The first 64-bit field in this class. It is tested against 0L and paired with ReadInt64
        // in case 8 of the Read below.
        if (value.@_houseEventTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@_houseEventTime, dest); }
        if (value.@_houseEventObj != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_houseEventObj, dest); }
        if (value.@_dailyStageHeart != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_dailyStageHeart, dest); }
        if (value.@_optionData != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@_optionData, dest); }
        if (value.@_pvpStageInfo != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_pvpStageInfo, dest); }
        if (value.@_raidBossHP != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_raidBossHP, dest); }
        if (value.@_raidBossIndex != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_raidBossIndex, dest); }
        if (value.@_raidBossLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_raidBossLevel, dest); }
        if (value.@_rideLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_rideLevel, dest); }
        if (value.@_rideExp != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_rideExp, dest); }
        if (value.@_exploreTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@_exploreTime, dest); }
        if (value.@_exploreType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_exploreType, dest); }
        if (value.@_questClearCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_questClearCount, dest); }
        if (value.@_iconIndex != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_iconIndex, dest); }
        if (value.@_guildFlag != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@_guildFlag, dest); }
        if (value.@_redCube != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_redCube, dest); }
        // A null list and an empty list both write nothing, so a reader cannot tell them apart.
        // Every element must be non-null, because Write(CHeartData) calls GetType on it.
        if (value.heartDataList != null) {
            List<CHeartData>列表 = value.@heartDataList;
            // The count is read once into the loop bound, so the list must not be changed while it
            // is being written.
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CHeartData o = 列表[索引];
                // Each element gets its own header with wire type String (length-delimited). For
                // field 100 that header is (100 << 3) | 2 = 802, which is written as the varint
                // bytes 0xA2 0x06.
                ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, dest);
                // StartSubItem opens a length-prefixed block and returns a token. EndSubItem uses
                // that token to close the block and fix its length once the nested fields are
                // written. The pair must wrap exactly one Write, in this order.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // The integers are written unpacked, each with its own Variant header for field 101 ((101
        // << 3) | 0 = 808, bytes 0xA8 0x06). For example, [7, 9] becomes 0xA8 0x06 0x07 0xA8 0x06
        // 0x09. Case 101 of the Read below accepts both this form and the packed form.
        if (value.paramDataList != null) {
            List<System.Int32> 列表 = value.@paramDataList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                System.Int32 o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(o, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads a CGuildPacket, merging into value when one is passed. Scalars 1 to 23 overwrite.
    /// Fields 100 and 101 append to the lists already on the object, so reading twice into the same
    /// instance doubles list contents while scalars just take the newer values.
    /// </summary>
    private static CGuildPacket Read(CGuildPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_level = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_exp = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_gold = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_cash = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_coin = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_dungeonTicket = source.ReadInt32();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                // Field 8 is 64-bit on the wire and must be read with ReadInt64 to mirror Write.
                // The same holds for fields 11, 18 and 22 below.
                value.@_houseEventTime = source.ReadInt64();
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_houseEventObj = source.ReadInt32();
                break;
            case 10:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_dailyStageHeart = source.ReadInt32();
                break;
            case 11:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_optionData = source.ReadInt64();
                break;
            case 12:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_pvpStageInfo = source.ReadInt32();
                break;
            case 13:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_raidBossHP = source.ReadInt32();
                break;
            case 14:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_raidBossIndex = source.ReadInt32();
                break;
            case 15:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_raidBossLevel = source.ReadInt32();
                break;
            case 16:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_rideLevel = source.ReadInt32();
                break;
            case 17:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_rideExp = source.ReadInt32();
                break;
            case 18:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_exploreTime = source.ReadInt64();
                break;
            case 19:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_exploreType = source.ReadInt32();
                break;
            case 20:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_questClearCount = source.ReadInt32();
                break;
            case 21:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_iconIndex = source.ReadInt32();
                break;
            case 22:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_guildFlag = source.ReadInt64();
                break;
            case 23:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                value.@_redCube = source.ReadInt32();
                break;
            // Field 100 carries one CHeartData per occurrence. An occurrence that is not adjacent
            // to the previous ones comes back through this case and appends to the same list.
            case 100:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                // Uses the list already on value, so an existing packet is appended to rather than
                // cleared. A new list is made only when the property is null.
                var heartDataList_列表 = value.heartDataList;
                // Keeps the reference found on entry, so the check after the loop can tell whether
                // a new list was created and has to be stored back on value.
                List<CHeartData> heartDataList_正在读取的列表 = heartDataList_列表;
                if (heartDataList_列表 == null) {
                    heartDataList_列表 = new List<CHeartData>();
                }
                // Saves the current field number, 100, for TryReadFieldHeader, which consumes the
                // next header only when it carries this same number. C# gives all sections of a
                // switch one scope, so this declaration is also the variable that case 101
                // assigns. Removing or moving it breaks that case.
                int 域 = source.FieldNumber;
                // Runs once per adjacent entry: three field-100 entries in a row mean three
                // passes. The loop stops at the first header with another number, which is left
                // for the outer loop to read.
                do
                {
                    List<CHeartData> heartDataList_当前列表 = heartDataList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Read is passed null, so every element becomes its own new CHeartData. An
                    // entry with zero length still adds an object, because of the fallback at the
                    // end of Read(CHeartData).
                    CHeartData value_heartDataList = Read((CHeartData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    heartDataList_当前列表.Add(value_heartDataList);
                }
                while (source.TryReadFieldHeader(域));
                // True only when the property was null on entry and a new list was built. An
                // existing list was appended to in place and needs no assignment.
                if (heartDataList_正在读取的列表 != heartDataList_列表) {
                    value.@heartDataList = heartDataList_列表;
                }
                break;
            // Field 101 is a list of int32. Like field 100, it appends to any list the packet
            // already holds.
            case 101:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                var paramDataList_列表 = value.paramDataList;
                List<System.Int32> paramDataList_正在读取的列表 = paramDataList_列表;
                if (paramDataList_列表 == null) {
                    paramDataList_列表 = new List<System.Int32>();
                }
                // A wire type other than String means unpacked varints, each with its own header.
                // String means one packed block whose length bounds all the values. Write above
                // emits the unpacked form, but both are accepted.
                if (source.WireType != ProtoBuf.WireType.String) {
                    // Assigns the variable declared in case 100, which shares this switch's scope.
                    // For the unpacked form it holds 101.
                    域 = source.FieldNumber;
                    do
                    {
                        paramDataList_列表.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(域));
                } else {
                    // The packed form has a single header. StartSubItem reads the block length,
                    // and the values follow back to back.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // HasSubValue is true while bytes remain before the block's end. For a block
                    // of length 2 holding 0x07 0x09, the loop adds 7, then 9, then stops.
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        paramDataList_列表.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                // As in case 100, a newly created list is stored on value, and an existing one was
                // filled in place.
                if (paramDataList_正在读取的列表 != paramDataList_列表) {
                    value.@paramDataList = paramDataList_列表;
                }
                break;
            // Unknown fields, including any number from 24 to 99, are skipped after the packet is
            // created.
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
                }
                source.SkipField();
                break;
        }
        // A packet written with every scalar zero and both lists null or empty has no bytes. It
        // still reads back as a new CGuildPacket rather than null.
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CGuildPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes four varint fields: Code (1), Level (2) and Point (3) as Int32, and ChargeTime (4) as
    /// Int64. Each is skipped when zero. Write(CBuildPacket) calls this inside a sub-item for each
    /// buildList element.
    /// </summary>
    private static void Write(CBuildData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CBuildData)) ThrowUnexpectedSubtype(typeof(CBuildData), value.GetType());
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        if (value.@Level != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Level, dest); }
        if (value.@Point != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Point, dest); }
        if (value.@ChargeTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@ChargeTime, dest); }
    }
    /// <summary>
    /// Mirrors Write(CBuildData) field by field, with ReadInt64 for field 4. Merges into value when
    /// given. Otherwise it creates a new CBuildData on the first header, or after the loop if there
    /// was none.
    /// </summary>
    private static CBuildData Read(CBuildData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildData(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildData(), source);
                }
                value.@Level = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildData(), source);
                }
                value.@Point = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildData(), source);
                }
                value.@ChargeTime = source.ReadInt64();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CBuildData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType under field 1, then each buildList element as a length-delimited sub-item
    /// under field 2. The header byte for each entry is (2 &lt;&lt; 3) | 2 = 0x12. A list of three
    /// builds gives three 0x12 entries, each with its own length prefix.
    /// </summary>
    private static void Write(CBuildPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CBuildPacket)) ThrowUnexpectedSubtype(typeof(CBuildPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        // A null list and an empty list both produce no field 2. Elements must be non-null, since
        // Write(CBuildData) calls GetType on each.
        if (value.buildList != null) {
            List<CBuildData> 列表 = value.@buildList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CBuildData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType from field 1 and appends each field-2 sub-item to buildList. Like the other
    /// packet readers, it keeps an existing list and adds to it.
    /// </summary>
    private static CBuildPacket Read(CBuildPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildPacket(), source);
                }
                // Starting from the existing list gives merge behaviour: reading into a packet
                // that already holds 2 builds, from a message with 3, leaves 5.
                var buildList_列表 = value.buildList;
                List<CBuildData> buildList_正在读取的列表 = buildList_列表;
                if (buildList_列表 == null) {
                    buildList_列表 = new List<CBuildData>();
                }
                // The field number is captured so the do/while keeps consuming only field-2
                // headers. Any other header ends the loop and is handled by the outer switch.
                int 域 = source.FieldNumber;
                do
                {
                    List<CBuildData> buildList_当前列表 = buildList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each element is read fresh (null passed in) and bounded by its own sub-item,
                    // so fields of one build cannot run into the next.
                    CBuildData value_buildList = Read((CBuildData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    buildList_当前列表.Add(value_buildList);
                }
                while (source.TryReadFieldHeader(域));
                // The list is assigned back only when it was created above. Otherwise the existing
                // instance already holds the additions.
                if (buildList_正在读取的列表 != buildList_列表) {
                    value.@buildList = buildList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CBuildPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CBuildPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes up to 21 fields of a CAchiveData. Ints are skipped when zero and strings when null,
    /// but StartDate (3) and EndDate (4) are written on every call.
    /// </summary>
    private static void Write(CAchiveData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CAchiveData)) ThrowUnexpectedSubtype(typeof(CAchiveData), value.GetType());
        if (value.@AchiveID != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@AchiveID, dest); }
        if (value.@EventType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@EventType, dest); }
        // The dates have no default test, so both appear on the wire on every call, even for
        // default(DateTime). BclHelpers.WriteDateTime emits a nested value, which is why the
        // header uses wire type String.
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
        ProtoBuf.BclHelpers.WriteDateTime(value.@StartDate, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
        ProtoBuf.BclHelpers.WriteDateTime(value.@EndDate, dest);
        if (value.@RewardType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@RewardType, dest); }
        if (value.@RewardCode != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@RewardCode, dest); }
        if (value.@RewardCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@RewardCount, dest); }
        // Only null is left out. An empty string is still written as the header plus a zero length
        // byte, and on reading the property becomes the empty string.
        if (value.@RewardMsg != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@RewardMsg, dest); }
        if (value.@EventName != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@EventName, dest); }
        if (value.@ApplyTimeType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ApplyTimeType, dest); }
        if (value.@ApplyStartTime != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ApplyStartTime, dest); }
        if (value.@ApplyEndTime != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ApplyEndTime, dest); }
        if (value.@ApplyWeek != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ApplyWeek, dest); }
        if (value.@AchiveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@AchiveType, dest); }
        if (value.@ClearType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ClearType, dest); }
        if (value.@ConditionValue1 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ConditionValue1, dest); }
        if (value.@ConditionValue2 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ConditionValue2, dest); }
        if (value.@AlramType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@AlramType, dest); }
        if (value.@UserCompleteType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@UserCompleteType, dest); }
        if (value.@UserAchiveValue1 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@UserAchiveValue1, dest); }
        if (value.@UserAchiveValue2 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@UserAchiveValue2, dest); }
    }
    /// <summary>
    /// Reads CAchiveData fields 1 to 21 into value, creating it on demand. Dates come back through
    /// BclHelpers.ReadDateTime, and strings replace the current value only when non-null. A date
    /// field that is missing leaves whatever the object already had.
    /// </summary>
    private static CAchiveData Read(CAchiveData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@AchiveID = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@EventType = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                // The counterpart of BclHelpers.WriteDateTime. The reader handles the nested date
                // block itself, so no StartSubItem is needed here.
                value.@StartDate = ProtoBuf.BclHelpers.ReadDateTime(source);
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@EndDate = ProtoBuf.BclHelpers.ReadDateTime(source);
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@RewardType = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@RewardCode = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@RewardCount = source.ReadInt32();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                // The string is read into a local first, and only a non-null result replaces
                // RewardMsg. An absent field 8 never reaches this code, so the property keeps its
                // current value.
                string RewardMsg_值 = source.ReadString();
                if (RewardMsg_值 != null) {
                    value.@RewardMsg = RewardMsg_值;
                }
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                string EventName_值 = source.ReadString();
                if (EventName_值 != null) {
                    value.@EventName = EventName_值;
                }
                break;
            case 10:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ApplyTimeType = source.ReadInt32();
                break;
            case 11:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ApplyStartTime = source.ReadInt32();
                break;
            case 12:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ApplyEndTime = source.ReadInt32();
                break;
            case 13:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ApplyWeek = source.ReadInt32();
                break;
            case 14:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@AchiveType = source.ReadInt32();
                break;
            case 15:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ClearType = source.ReadInt32();
                break;
            case 16:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ConditionValue1 = source.ReadInt32();
                break;
            case 17:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@ConditionValue2 = source.ReadInt32();
                break;
            case 18:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@AlramType = source.ReadInt32();
                break;
            case 19:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@UserCompleteType = source.ReadInt32();
                break;
            case 20:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@UserAchiveValue1 = source.ReadInt32();
                break;
            case 21:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                value.@UserAchiveValue2 = source.ReadInt32();
                break;
            // Numbers above 21 are skipped.
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CAchiveData(), source);
        }
        return value;
    }
    /// <summary>
    /// CUserAchiveData has no serialized members here. After the exact-type check nothing is
    /// written, so any instance becomes zero bytes.
    /// </summary>
    private static void Write(CUserAchiveData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CUserAchiveData)) ThrowUnexpectedSubtype(typeof(CUserAchiveData), value.GetType());
    }
    /// <summary>
    /// The switch has only a default case, so every field on the wire is skipped and nothing is
    /// assigned. Any input, empty or not, yields value if given, or a new CUserAchiveData.
    /// </summary>
    private static CUserAchiveData Read(CUserAchiveData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserAchiveData(), source);
                }
                source.SkipField();
                break;
        }
        // For the zero-byte body that Write produces, this is the only place the object gets
        // created.
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CUserAchiveData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes 16 fields of a CEnemyData. knightID (1) is Int64, Name (3) is a string, and the rest
    /// are Int32, each skipped when zero or null. The numbering puts equipCode1–4 at 6–9,
    /// equipUpgrade1–4 at 10–13, and equipCode5–7 at 14–16, so the numbers do not follow the member
    /// name suffixes.
    /// </summary>
    private static void Write(CEnemyData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CEnemyData)) ThrowUnexpectedSubtype(typeof(CEnemyData), value.GetType());
        if (value.@knightID != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@knightID, dest); }
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        // A null Name writes nothing, while an empty Name is written with length 0.
        if (value.@Name != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@Name, dest); }
        if (value.@knightLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@knightLevel, dest); }
        if (value.@weaponLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@weaponLevel, dest); }
        if (value.@equipCode1 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode1, dest); }
        if (value.@equipCode2 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode2, dest); }
        if (value.@equipCode3 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode3, dest); }
        if (value.@equipCode4 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode4, dest); }
        if (value.@equipUpgrade1 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipUpgrade1, dest); }
        if (value.@equipUpgrade2 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipUpgrade2, dest); }
        if (value.@equipUpgrade3 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipUpgrade3, dest); }
        if (value.@equipUpgrade4 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipUpgrade4, dest); }
        if (value.@equipCode5 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode5, dest); }
        if (value.@equipCode6 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode6, dest); }
        if (value.@equipCode7 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode7, dest); }
    }
    /// <summary>
    /// Reads the 16 CEnemyData fields into value or a new instance. Field 1 is read as Int64 and
    /// field 3 as a string. Each case number must keep matching the Write above, for example 14 for
    /// equipCode5 rather than 10.
    /// </summary>
    private static CEnemyData Read(CEnemyData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@knightID = source.ReadInt64();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                string Name_值 = source.ReadString();
                if (Name_值 != null) {
                    value.@Name = Name_值;
                }
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@knightLevel = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@weaponLevel = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode1 = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode2 = source.ReadInt32();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode3 = source.ReadInt32();
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode4 = source.ReadInt32();
                break;
            case 10:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipUpgrade1 = source.ReadInt32();
                break;
            case 11:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipUpgrade2 = source.ReadInt32();
                break;
            case 12:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipUpgrade3 = source.ReadInt32();
                break;
            case 13:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipUpgrade4 = source.ReadInt32();
                break;
            case 14:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode5 = source.ReadInt32();
                break;
            case 15:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode6 = source.ReadInt32();
                break;
            case 16:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                value.@equipCode7 = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CEnemyData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes an optional CFriendData under field 1 as one sub-item, then each CEnemyData in
    /// knightList under field 2. Unlike the packet types with _saveType, this one has no scalar
    /// fields.
    /// </summary>
    private static void Write(CEnemyPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CEnemyPacket)) ThrowUnexpectedSubtype(typeof(CEnemyPacket), value.GetType());
        // A null friendData writes no field 1 at all. A non-null one is always written, even if
        // all its fields are default, as a header and a zero length.
        if (value.@friendData != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value.@friendData, dest);
            Write(value.@friendData, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        if (value.knightList != null) {
            List<CEnemyData> 列表 = value.@knightList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CEnemyData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads friendData and appends knightList entries. With a non-null value it merges into the
    /// existing friend object and list instead of replacing them.
    /// </summary>
    private static CEnemyPacket Read(CEnemyPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyPacket(), source);
                }
                // The nested block is bounded by its token, so Read(CFriendData) sees
                // ReadFieldHeader return 0 at the block's end rather than at the end of the
                // packet.
                ProtoBuf.SubItemToken friendData_token = ProtoBuf.ProtoReader.StartSubItem(source);
                // The current friendData is passed in, so a second field-1 entry merges into the
                // same CFriendData instead of creating another one. Read(CFriendData) creates an
                // object when it is given null.
                CFriendData friendData_值 = Read(value.@friendData, source);
                ProtoBuf.ProtoReader.EndSubItem(friendData_token, source);
                // Read(CFriendData) always returns an object, so this test only guards the
                // assignment. A freshly created friend is stored here.
                if (friendData_值 != null) {
                    value.@friendData = friendData_值;
                }
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyPacket(), source);
                }
                var knightList_列表 = value.knightList;
                List<CEnemyData> knightList_正在读取的列表 = knightList_列表;
                if (knightList_列表 == null) {
                    knightList_列表 = new List<CEnemyData>();
                }
                // Field 2, captured for TryReadFieldHeader so that only adjacent knightList
                // entries are gathered in this pass.
                int 域 = source.FieldNumber;
                do
                {
                    List<CEnemyData> knightList_当前列表 = knightList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CEnemyData value_knightList = Read((CEnemyData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    knightList_当前列表.Add(value_knightList);
                }
                while (source.TryReadFieldHeader(域));
                if (knightList_正在读取的列表 != knightList_列表) {
                    value.@knightList = knightList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEnemyPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CEnemyPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes seven Int32 fields of a CKnightInfo numbered 1 to 7. The numbers differ from
    /// CEnemyData's for the same member names (Code is 1 here and 2 there), so bytes from one type
    /// do not read correctly as the other. Write(CGuildKnightList) calls this for each knightList
    /// element.
    /// </summary>
    private static void Write(CKnightInfo value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CKnightInfo)) ThrowUnexpectedSubtype(typeof(CKnightInfo), value.GetType());
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        if (value.@knightLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@knightLevel, dest); }
        if (value.@weaponLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@weaponLevel, dest); }
        if (value.@equipCode1 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode1, dest); }
        if (value.@equipCode2 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode2, dest); }
        if (value.@equipCode3 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode3, dest); }
        if (value.@equipCode4 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@equipCode4, dest); }
    }
    /// <summary>
    /// Reads the seven CKnightInfo fields into value or a new instance. A field that is absent,
    /// because it was zero when written, keeps whatever value the object started with.
    /// </summary>
    private static CKnightInfo Read(CKnightInfo value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@knightLevel = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@weaponLevel = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@equipCode1 = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@equipCode2 = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@equipCode3 = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                value.@equipCode4 = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CKnightInfo(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes userId (1), guildLevel (2) and guildName (3), then each CKnightInfo in knightList as
    /// a field-4 sub-item with header byte (4 &lt;&lt; 3) | 2 = 0x22.
    /// </summary>
    private static void Write(CGuildKnightList value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CGuildKnightList)) ThrowUnexpectedSubtype(typeof(CGuildKnightList), value.GetType());
        if (value.@userId != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@userId, dest); }
        if (value.@guildLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@guildLevel, dest); }
        if (value.@guildName != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@guildName, dest); }
        if (value.knightList != null) {
            List<CKnightInfo> 列表 = value.@knightList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CKnightInfo o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads the three scalars and appends each field-4 sub-item as a new CKnightInfo. An existing
    /// knightList on value is kept and extended.
    /// </summary>
    private static CGuildKnightList Read(CGuildKnightList value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildKnightList(), source);
                }
                value.@userId = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildKnightList(), source);
                }
                value.@guildLevel = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildKnightList(), source);
                }
                string guildName_值 = source.ReadString();
                if (guildName_值 != null) {
                    value.@guildName = guildName_值;
                }
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildKnightList(), source);
                }
                var knightList_列表 = value.knightList;
                List<CKnightInfo> knightList_正在读取的列表 = knightList_列表;
                if (knightList_列表 == null) {
                    knightList_列表 = new List<CKnightInfo>();
                }
                // Field 4 here. The do/while collects every adjacent field-4 entry before
                // returning to the outer loop.
                int 域 = source.FieldNumber;
                do
                {
                    List<CKnightInfo> knightList_当前列表 = knightList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CKnightInfo value_knightList = Read((CKnightInfo)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    knightList_当前列表.Add(value_knightList);
                }
                while (source.TryReadFieldHeader(域));
                if (knightList_正在读取的列表 != knightList_列表) {
                    value.@knightList = knightList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGuildKnightList(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CGuildKnightList(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes ten fields of a CPvpRankData: nine Int32 fields and Nickname as a string under field
    /// 5. Each is omitted when zero or null, so a zero RankIdx or PvpPoint is sent as no field at
    /// all.
    /// </summary>
    private static void Write(CPvpRankData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CPvpRankData)) ThrowUnexpectedSubtype(typeof(CPvpRankData), value.GetType());
        if (value.@RankIdx != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@RankIdx, dest); }
        if (value.@UserId != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@UserId, dest); }
        if (value.@PvpPoint != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@PvpPoint, dest); }
        if (value.@GuildLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@GuildLevel, dest); }
        if (value.@Nickname != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@Nickname, dest); }
        if (value.@BestJobType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@BestJobType, dest); }
        if (value.@BestKnightLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@BestKnightLevel, dest); }
        if (value.@GuildFlag != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@GuildFlag, dest); }
        if (value.@KnightCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@KnightCount, dest); }
        if (value.@KnightTotalAttack != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@KnightTotalAttack, dest); }
    }
    /// <summary>
    /// Reads the ten CPvpRankData fields into value or a new instance. Repeated numbers overwrite
    /// and unknown numbers are skipped.
    /// </summary>
    private static CPvpRankData Read(CPvpRankData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@RankIdx = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@UserId = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@PvpPoint = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@GuildLevel = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                string Nickname_值 = source.ReadString();
                if (Nickname_值 != null) {
                    value.@Nickname = Nickname_值;
                }
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@BestJobType = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@BestKnightLevel = source.ReadInt32();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@GuildFlag = source.ReadInt32();
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@KnightCount = source.ReadInt32();
                break;
            case 10:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                value.@KnightTotalAttack = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes myRank (1) and then each rankList entry as a field-2 sub-item, so the output keeps
    /// the list order.
    /// </summary>
    private static void Write(CPvpRankPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CPvpRankPacket)) ThrowUnexpectedSubtype(typeof(CPvpRankPacket), value.GetType());
        if (value.@myRank != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@myRank, dest); }
        if (value.rankList != null) {
            List<CPvpRankData> 列表 = value.@rankList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CPvpRankData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads myRank and appends rankList entries in wire order. This keeps the order Write used,
    /// and it follows any entries already in an existing list.
    /// </summary>
    private static CPvpRankPacket Read(CPvpRankPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankPacket(), source);
                }
                value.@myRank = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankPacket(), source);
                }
                var rankList_列表 = value.rankList;
                List<CPvpRankData> rankList_正在读取的列表 = rankList_列表;
                if (rankList_列表 == null) {
                    rankList_列表 = new List<CPvpRankData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CPvpRankData> rankList_当前列表 = rankList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CPvpRankData value_rankList = Read((CPvpRankData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    rankList_当前列表.Add(value_rankList);
                }
                while (source.TryReadFieldHeader(域));
                if (rankList_正在读取的列表 != rankList_列表) {
                    value.@rankList = rankList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CPvpRankPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes six fields of a CEquipItemData: EquipID (1) as Int64 and five Int32 fields (2 to 6),
    /// each omitted when zero.
    /// </summary>
    private static void Write(CEquipItemData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CEquipItemData)) ThrowUnexpectedSubtype(typeof(CEquipItemData), value.GetType());
        if (value.@EquipID != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@EquipID, dest); }
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        if (value.@SlotType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@SlotType, dest); }
        if (value.@KnightCode != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@KnightCode, dest); }
        if (value.@Upgrade != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Upgrade, dest); }
        if (value.@Param1 != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Param1, dest); }
    }
    /// <summary>
    /// Reads the CEquipItemData fields. Field 1 uses ReadInt64 to match the 64-bit write, and the
    /// others use ReadInt32.
    /// </summary>
    private static CEquipItemData Read(CEquipItemData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                value.@EquipID = source.ReadInt64();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                value.@SlotType = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                value.@KnightCode = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                value.@Upgrade = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                value.@Param1 = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and each itemList entry as a field-2 sub-item of CEquipItemData.
    /// </summary>
    private static void Write(CEquipItemPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CEquipItemPacket)) ThrowUnexpectedSubtype(typeof(CEquipItemPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.itemList != null) {
            List<CEquipItemData> 列表 = value.@itemList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CEquipItemData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType and appends the field-2 entries. An existing itemList is extended, not
    /// replaced.
    /// </summary>
    private static CEquipItemPacket Read(CEquipItemPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemPacket(), source);
                }
                var itemList_列表 = value.itemList;
                List<CEquipItemData> itemList_正在读取的列表 = itemList_列表;
                if (itemList_列表 == null) {
                    itemList_列表 = new List<CEquipItemData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CEquipItemData> itemList_当前列表 = itemList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CEquipItemData value_itemList = Read((CEquipItemData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    itemList_当前列表.Add(value_itemList);
                }
                while (source.TryReadFieldHeader(域));
                if (itemList_正在读取的列表 != itemList_列表) {
                    value.@itemList = itemList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CEquipItemPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes up to 12 fields of a CFriendData. Integers are skipped when zero, nickName when null,
    /// and the three booleans when false. A true useFriend becomes header 0x50 ((10 &lt;&lt; 3) |
    /// 0) followed by 0x01, and false sends nothing.
    /// </summary>
    private static void Write(CFriendData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CFriendData)) ThrowUnexpectedSubtype(typeof(CFriendData), value.GetType());
        if (value.@userID != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@userID, dest); }
        if (value.@friendType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@friendType, dest); }
        if (value.@nickName != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@nickName, dest); }
        if (value.@iconIndex != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@iconIndex, dest); }
        if (value.@guildLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@guildLevel, dest); }
        // loginDate is 64-bit and is written with WriteInt64, matching ReadInt64 in case 6 of the
        // Read below.
        if (value.@loginDate != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@loginDate, dest); }
        if (value.@pvpPoint != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@pvpPoint, dest); }
        if (value.@knightJobType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@knightJobType, dest); }
        if (value.@knightLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@knightLevel, dest); }
        // Booleans go out only when true, so on reading a missing field leaves the flag as it was
        // on the object.
        if (value.@useFriend) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@useFriend, dest); }
        if (value.@sendItem) { ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@sendItem, dest); }
        if (value.@recvItem) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@recvItem, dest); }
    }
    /// <summary>
    /// Reads the CFriendData fields into value or a new instance. Callers are Deserialize,
    /// Read(CEnemyPacket) with the existing friendData, and Read(CFriendPacket) with null for each
    /// list entry.
    /// </summary>
    private static CFriendData Read(CFriendData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@userID = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@friendType = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                string nickName_值 = source.ReadString();
                if (nickName_值 != null) {
                    value.@nickName = nickName_值;
                }
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@iconIndex = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@guildLevel = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@loginDate = source.ReadInt64();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@pvpPoint = source.ReadInt32();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@knightJobType = source.ReadInt32();
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@knightLevel = source.ReadInt32();
                break;
            case 10:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                // Any nonzero varint counts as true.
                value.@useFriend = source.ReadBoolean();
                break;
            case 11:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@sendItem = source.ReadBoolean();
                break;
            case 12:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                value.@recvItem = source.ReadBoolean();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CFriendData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and _friendType (2), then three lists of CFriendData: friendList under
    /// 3, receiveList under 4 and requestList under 5. All three use the same element type, so only
    /// the field number tells them apart, and swapping the numbers would move entries between lists
    /// on reading.
    /// </summary>
    private static void Write(CFriendPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CFriendPacket)) ThrowUnexpectedSubtype(typeof(CFriendPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.@_friendType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_friendType, dest); }
        if (value.friendList != null) {
            List<CFriendData> 列表 = value.@friendList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CFriendData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        if (value.receiveList != null) {
            List<CFriendData> 列表 = value.@receiveList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CFriendData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        if (value.requestList != null) {
            List<CFriendData> 列表 = value.@requestList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CFriendData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads both scalars and sorts list entries by field number into friendList, receiveList or
    /// requestList. Each list is kept if it already exists and extended.
    /// </summary>
    private static CFriendPacket Read(CFriendPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
                }
                value.@_friendType = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
                }
                var friendList_列表 = value.friendList;
                List<CFriendData> friendList_正在读取的列表 = friendList_列表;
                if (friendList_列表 == null) {
                    friendList_列表 = new List<CFriendData>();
                }
                // Declared in this case section but shared, through the switch scope, with cases 4
                // and 5, which assign it. The declaration must stay in case 3 or come before those
                // uses.
                int 域 = source.FieldNumber;
                do
                {
                    List<CFriendData> friendList_当前列表 = friendList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CFriendData value_friendList = Read((CFriendData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    friendList_当前列表.Add(value_friendList);
                }
                while (source.TryReadFieldHeader(域));
                if (friendList_正在读取的列表 != friendList_列表) {
                    value.@friendList = friendList_列表;
                }
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
                }
                var receiveList_列表 = value.receiveList;
                List<CFriendData> receiveList_正在读取的列表 = receiveList_列表;
                if (receiveList_列表 == null) {
                    receiveList_列表 = new List<CFriendData>();
                }
                // Reuses the variable declared in case 3, now set to 4.
                域 = source.FieldNumber;
                do
                {
                    List<CFriendData> receiveList_当前列表 = receiveList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CFriendData value_receiveList = Read((CFriendData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    receiveList_当前列表.Add(value_receiveList);
                }
                while (source.TryReadFieldHeader(域));
                if (receiveList_正在读取的列表 != receiveList_列表) {
                    value.@receiveList = receiveList_列表;
                }
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
                }
                var requestList_列表 = value.requestList;
                List<CFriendData> requestList_正在读取的列表 = requestList_列表;
                if (requestList_列表 == null) {
                    requestList_列表 = new List<CFriendData>();
                }
                // Same shared variable, now 5, so this do/while collects only adjacent requestList
                // entries.
                域 = source.FieldNumber;
                do
                {
                    List<CFriendData> requestList_当前列表 = requestList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CFriendData value_requestList = Read((CFriendData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    requestList_当前列表.Add(value_requestList);
                }
                while (source.TryReadFieldHeader(域));
                if (requestList_正在读取的列表 != requestList_列表) {
                    value.@requestList = requestList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CFriendPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes Code (1) and Count (2) as Int32 varints, each omitted when zero. An item with Code 5
    /// and Count 0 becomes 0x08 0x05.
    /// </summary>
    private static void Write(CGameItemData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CGameItemData)) ThrowUnexpectedSubtype(typeof(CGameItemData), value.GetType());
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        if (value.@Count != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Count, dest); }
    }
    /// <summary>
    /// Reads Code and Count into value or a new CGameItemData. A missing Count leaves the object's
    /// current value.
    /// </summary>
    private static CGameItemData Read(CGameItemData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGameItemData(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGameItemData(), source);
                }
                value.@Count = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGameItemData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CGameItemData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and each itemList entry as a field-2 sub-item of CGameItemData.
    /// </summary>
    private static void Write(CGameItemPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CGameItemPacket)) ThrowUnexpectedSubtype(typeof(CGameItemPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.itemList != null) {
            List<CGameItemData> 列表 = value.@itemList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CGameItemData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType and appends field-2 entries to itemList, creating the list only if the
    /// packet has none.
    /// </summary>
    private static CGameItemPacket Read(CGameItemPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGameItemPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGameItemPacket(), source);
                }
                var itemList_列表 = value.itemList;
                List<CGameItemData> itemList_正在读取的列表 = itemList_列表;
                if (itemList_列表 == null) {
                    itemList_列表 = new List<CGameItemData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CGameItemData> itemList_当前列表 = itemList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CGameItemData value_itemList = Read((CGameItemData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    itemList_当前列表.Add(value_itemList);
                }
                while (source.TryReadFieldHeader(域));
                if (itemList_正在读取的列表 != itemList_列表) {
                    value.@itemList = itemList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CGameItemPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CGameItemPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes up to 13 fields of a CKnightData with mixed widths. Fields 1, 7 and 13 are Int64,
    /// Level (5) is Int16, Name (3) and PropertyList (10) are strings, MissionReward (11) and
    /// EnterRaid (12) are booleans, and the rest are Int32. Every field is omitted at its zero,
    /// null or false value.
    /// </summary>
    private static void Write(CKnightData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CKnightData)) ThrowUnexpectedSubtype(typeof(CKnightData), value.GetType());
        if (value.@knightID != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@knightID, dest); }
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        if (value.@Name != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@Name, dest); }
        if (value.@ActionType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ActionType, dest); }
        // Level is written with WriteInt16, so the Read must use ReadInt16 for field 5. It is
        // still a normal varint on the wire.
        if (value.@Level != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt16(value.@Level, dest); }
        if (value.@ActionEnergy != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ActionEnergy, dest); }
        if (value.@ActionChargeTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@ActionChargeTime, dest); }
        if (value.@LevelGrade != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@LevelGrade, dest); }
        if (value.@WeaponLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@WeaponLevel, dest); }
        // PropertyList is written as a single string value, not as a repeated field.
        if (value.@PropertyList != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@PropertyList, dest); }
        if (value.@MissionReward) { ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@MissionReward, dest); }
        if (value.@EnterRaid) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@EnterRaid, dest); }
        if (value.@UpdateTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@UpdateTime, dest); }
    }
    /// <summary>
    /// Reads the 13 CKnightData fields. Each read call must match the width used in Write: Int64
    /// for 1, 7 and 13, Int16 for 5, Boolean for 11 and 12.
    /// </summary>
    private static CKnightData Read(CKnightData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@knightID = source.ReadInt64();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                string Name_值 = source.ReadString();
                if (Name_值 != null) {
                    value.@Name = Name_值;
                }
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@ActionType = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                // The counterpart of WriteInt16 above.
                value.@Level = source.ReadInt16();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@ActionEnergy = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@ActionChargeTime = source.ReadInt64();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@LevelGrade = source.ReadInt32();
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@WeaponLevel = source.ReadInt32();
                break;
            case 10:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                string PropertyList_值 = source.ReadString();
                if (PropertyList_值 != null) {
                    value.@PropertyList = PropertyList_值;
                }
                break;
            case 11:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@MissionReward = source.ReadBoolean();
                break;
            case 12:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@EnterRaid = source.ReadBoolean();
                break;
            case 13:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                value.@UpdateTime = source.ReadInt64();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CKnightData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and each CKnightData in knightList as a field-2 sub-item.
    /// </summary>
    private static void Write(CKnightPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CKnightPacket)) ThrowUnexpectedSubtype(typeof(CKnightPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.knightList != null) {
            List<CKnightData> 列表 = value.@knightList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CKnightData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType and appends field-2 entries as new CKnightData objects to knightList,
    /// keeping any list already present.
    /// </summary>
    private static CKnightPacket Read(CKnightPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightPacket(), source);
                }
                var knightList_列表 = value.knightList;
                List<CKnightData> knightList_正在读取的列表 = knightList_列表;
                if (knightList_列表 == null) {
                    knightList_列表 = new List<CKnightData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CKnightData> knightList_当前列表 = knightList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CKnightData value_knightList = Read((CKnightData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    knightList_当前列表.Add(value_knightList);
                }
                while (source.TryReadFieldHeader(域));
                if (knightList_正在读取的列表 != knightList_列表) {
                    value.@knightList = knightList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CKnightPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CKnightPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes up to nine fields of a CMailData. uID (1), receiveTime (5) and keepTime (9) are
    /// Int64, strBody (4) is a string, and the rest are Int32. Each is omitted when zero or null.
    /// </summary>
    private static void Write(CMailData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CMailData)) ThrowUnexpectedSubtype(typeof(CMailData), value.GetType());
        if (value.@uID != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@uID, dest); }
        if (value.@sendType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@sendType, dest); }
        if (value.@mailType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@mailType, dest); }
        if (value.@strBody != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@strBody, dest); }
        if (value.@receiveTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@receiveTime, dest); }
        if (value.@rewardType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@rewardType, dest); }
        if (value.@itemCode != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@itemCode, dest); }
        if (value.@itemCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@itemCount, dest); }
        if (value.@keepTime != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@keepTime, dest); }
    }
    /// <summary>
    /// Reads the CMailData fields into value or a new instance, using ReadInt64 for fields 1, 5 and
    /// 9 as Write requires.
    /// </summary>
    private static CMailData Read(CMailData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@uID = source.ReadInt64();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@sendType = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@mailType = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                string strBody_值 = source.ReadString();
                if (strBody_值 != null) {
                    value.@strBody = strBody_值;
                }
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@receiveTime = source.ReadInt64();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@rewardType = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@itemCode = source.ReadInt32();
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@itemCount = source.ReadInt32();
                break;
            case 9:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                value.@keepTime = source.ReadInt64();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CMailData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and each CMailData in mailList as a field-2 sub-item.
    /// </summary>
    private static void Write(CMailPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CMailPacket)) ThrowUnexpectedSubtype(typeof(CMailPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.mailList != null) {
            List<CMailData> 列表 = value.@mailList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CMailData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType and appends mailList entries in wire order. An existing list on value is
    /// extended.
    /// </summary>
    private static CMailPacket Read(CMailPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailPacket(), source);
                }
                var mailList_列表 = value.mailList;
                List<CMailData> mailList_正在读取的列表 = mailList_列表;
                if (mailList_列表 == null) {
                    mailList_列表 = new List<CMailData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CMailData> mailList_当前列表 = mailList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CMailData value_mailList = Read((CMailData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    mailList_当前列表.Add(value_mailList);
                }
                while (source.TryReadFieldHeader(域));
                if (mailList_正在读取的列表 != mailList_列表) {
                    value.@mailList = mailList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CMailPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CMailPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes CStageClearPacket fields in number order. _paramList sits at field 6, between the
    /// scalars 1–5 and _vipLevel at 7, so its entries come before field 7 on the wire.
    /// </summary>
    private static void Write(CStageClearPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CStageClearPacket)) ThrowUnexpectedSubtype(typeof(CStageClearPacket), value.GetType());
        if (value.@_stageSeed != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_stageSeed, dest); }
        // _isClear is sent only when true, as header 0x10 and value 0x01.
        if (value.@_isClear) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@_isClear, dest); }
        if (value.@_goldCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_goldCount, dest); }
        if (value.@_starGrade != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_starGrade, dest); }
        if (value.@_clearScore != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_clearScore, dest); }
        // Each integer gets its own field-6 Variant header (0x30). For example, [1, 2] is written
        // as 0x30 0x01 0x30 0x02.
        if (value.@_paramList != null) {
            List<System.Int32> 列表 = value.@_paramList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                System.Int32 o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(o, dest);
            }
        }
        if (value.@_vipLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_vipLevel, dest); }
    }
    /// <summary>
    /// Reads CStageClearPacket fields. _paramList accepts both the unpacked form Write uses and a
    /// packed block, and it appends to any list already on value.
    /// </summary>
    private static CStageClearPacket Read(CStageClearPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                value.@_stageSeed = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                value.@_isClear = source.ReadBoolean();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                value.@_goldCount = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                value.@_starGrade = source.ReadInt32();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                value.@_clearScore = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                var _paramList_列表 = value.@_paramList;
                List<System.Int32> _paramList_正在读取的列表 = _paramList_列表;
                if (_paramList_列表 == null) {
                    _paramList_列表 = new List<System.Int32>();
                }
                // Unpacked when the wire type is not String. Here the field number is declared
                // inside this block, so it is separate from any other case's variable of the same
                // name.
                if (source.WireType != ProtoBuf.WireType.String) {
                    int 域 = source.FieldNumber;
                    do
                    {
                        _paramList_列表.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(域));
                } else {
                    // Packed form: one length prefix, then values until HasSubValue finds the end
                    // of the block.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        _paramList_列表.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                // A list built here is assigned to the packet, and an existing one has already
                // been filled in place.
                if (_paramList_正在读取的列表 != _paramList_列表) {
                    value.@_paramList = _paramList_列表;
                }
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                value.@_vipLevel = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CStageClearPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes four Int32 fields of a CScoreData: StageId (1), BestScore (2), BestStarCount (3) and
    /// ClearCount (4), each omitted when zero.
    /// </summary>
    private static void Write(CScoreData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CScoreData)) ThrowUnexpectedSubtype(typeof(CScoreData), value.GetType());
        if (value.@StageId != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@StageId, dest); }
        if (value.@BestScore != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@BestScore, dest); }
        if (value.@BestStarCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@BestStarCount, dest); }
        if (value.@ClearCount != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@ClearCount, dest); }
    }
    /// <summary>
    /// Reads the four CScoreData fields into value or a new instance.
    /// </summary>
    private static CScoreData Read(CScoreData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CScoreData(), source);
                }
                value.@StageId = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CScoreData(), source);
                }
                value.@BestScore = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CScoreData(), source);
                }
                value.@BestStarCount = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CScoreData(), source);
                }
                value.@ClearCount = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CScoreData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CScoreData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and each CScoreData in stageList as a field-2 sub-item.
    /// </summary>
    private static void Write(CStageScorePacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CStageScorePacket)) ThrowUnexpectedSubtype(typeof(CStageScorePacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.stageList != null) {
            List<CScoreData> 列表 = value.@stageList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CScoreData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType and appends stageList entries, creating the list only when absent.
    /// </summary>
    private static CStageScorePacket Read(CStageScorePacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageScorePacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageScorePacket(), source);
                }
                var stageList_列表 = value.stageList;
                List<CScoreData> stageList_正在读取的列表 = stageList_列表;
                if (stageList_列表 == null) {
                    stageList_列表 = new List<CScoreData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CScoreData> stageList_当前列表 = stageList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CScoreData value_stageList = Read((CScoreData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    stageList_当前列表.Add(value_stageList);
                }
                while (source.TryReadFieldHeader(域));
                if (stageList_正在读取的列表 != stageList_列表) {
                    value.@stageList = stageList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageScorePacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CStageScorePacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes week (1) and then each integer of knightCodeList unpacked under field 2 (header
    /// 0x10). A null or empty list writes nothing.
    /// </summary>
    private static void Write(CWeeklyKnight value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CWeeklyKnight)) ThrowUnexpectedSubtype(typeof(CWeeklyKnight), value.GetType());
        if (value.@week != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@week, dest); }
        if (value.knightCodeList != null) {
            List<System.Int32> 列表 = value.@knightCodeList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                System.Int32 o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(o, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads week and collects field-2 integers in either the unpacked or the packed form,
    /// appending to an existing knightCodeList.
    /// </summary>
    private static CWeeklyKnight Read(CWeeklyKnight value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CWeeklyKnight(), source);
                }
                value.@week = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CWeeklyKnight(), source);
                }
                var knightCodeList_列表 = value.@knightCodeList;
                List<System.Int32> knightCodeList_正在读取的列表 = knightCodeList_列表;
                if (knightCodeList_列表 == null) {
                    knightCodeList_列表 = new List<System.Int32>();
                }
                // A wire type other than String means one value per header. String means a packed
                // block. Both end up in the same list in wire order.
                if (source.WireType != ProtoBuf.WireType.String) {
                    int 域 = source.FieldNumber;
                    do
                    {
                        knightCodeList_列表.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(域));
                } else {
                    // In the packed form the block length limits how many values HasSubValue lets
                    // through.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        knightCodeList_列表.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                if (knightCodeList_正在读取的列表 != knightCodeList_列表) {
                    value.@knightCodeList = knightCodeList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CWeeklyKnight(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CWeeklyKnight(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes two int lists, _knightCodeList under field 3 and _paramList under field 4, each
    /// unpacked with one header per value, between the scalars 1–2 and 5–7. The order of list
    /// values on the wire is the list order.
    /// </summary>
    private static void Write(CStageStartPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CStageStartPacket)) ThrowUnexpectedSubtype(typeof(CStageStartPacket), value.GetType());
        if (value.@_modeType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_modeType, dest); }
        if (value.@_stageId != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_stageId, dest); }
        if (value.@_knightCodeList != null) {
            List<System.Int32> 列表 = value.@_knightCodeList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                System.Int32 o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(o, dest);
            }
        }
        if (value.@_paramList != null) {
            List<System.Int32> 列表 = value.@_paramList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                System.Int32 o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(o, dest);
            }
        }
        if (value.@_weeklyLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_weeklyLevel, dest); }
        if (value.@_vipLevel != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_vipLevel, dest); }
        if (value.@_directClear != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_directClear, dest); }
    }
    /// <summary>
    /// Reads CStageStartPacket fields. Cases 3 and 4 each handle both list encodings and append to
    /// lists already on value.
    /// </summary>
    private static CStageStartPacket Read(CStageStartPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                value.@_modeType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                value.@_stageId = source.ReadInt32();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                var _knightCodeList_列表 = value.@_knightCodeList;
                List<System.Int32> _knightCodeList_正在读取的列表 = _knightCodeList_列表;
                if (_knightCodeList_列表 == null) {
                    _knightCodeList_列表 = new List<System.Int32>();
                }
                if (source.WireType != ProtoBuf.WireType.String) {
                    // This case declares its own field-number variable inside the if block. Case 4
                    // can therefore declare one with the same name, unlike the classes where the
                    // declaration sits directly in a case section.
                    int 域 = source.FieldNumber;
                    do
                    {
                        _knightCodeList_列表.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(域));
                } else {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        _knightCodeList_列表.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                if (_knightCodeList_正在读取的列表 != _knightCodeList_列表) {
                    value.@_knightCodeList = _knightCodeList_列表;
                }
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                var _paramList_列表 = value.@_paramList;
                List<System.Int32> _paramList_正在读取的列表 = _paramList_列表;
                if (_paramList_列表 == null) {
                    _paramList_列表 = new List<System.Int32>();
                }
                // Same two encodings as case 3, now for field 4.
                if (source.WireType != ProtoBuf.WireType.String) {
                    int 域 = source.FieldNumber;
                    do
                    {
                        _paramList_列表.Add(source.ReadInt32());
                    }
                    while (source.TryReadFieldHeader(域));
                } else {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        _paramList_列表.Add(source.ReadInt32());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                if (_paramList_正在读取的列表 != _paramList_列表) {
                    value.@_paramList = _paramList_列表;
                }
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                value.@_weeklyLevel = source.ReadInt32();
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                value.@_vipLevel = source.ReadInt32();
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                value.@_directClear = source.ReadInt32();
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CStageStartPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes Code (1) as Int32 and Key (2) and Value (3) as strings. Null strings are omitted, and
    /// empty ones are written with length 0.
    /// </summary>
    private static void Write(CUserGameData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CUserGameData)) ThrowUnexpectedSubtype(typeof(CUserGameData), value.GetType());
        if (value.@Code != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@Code, dest); }
        if (value.@Key != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@Key, dest); }
        if (value.@Value != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@Value, dest); }
    }
    /// <summary>
    /// Reads Code, Key and Value into value or a new CUserGameData. Only non-null strings replace
    /// the current ones.
    /// </summary>
    private static CUserGameData Read(CUserGameData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserGameData(), source);
                }
                value.@Code = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserGameData(), source);
                }
                string Key_值 = source.ReadString();
                if (Key_值 != null) {
                    value.@Key = Key_值;
                }
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserGameData(), source);
                }
                string Value_值 = source.ReadString();
                if (Value_值 != null) {
                    value.@Value = Value_值;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserGameData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CUserGameData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes _saveType (1) and each CUserGameData in dataList as a field-2 sub-item.
    /// </summary>
    private static void Write(CUserDataPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CUserDataPacket)) ThrowUnexpectedSubtype(typeof(CUserDataPacket), value.GetType());
        if (value.@_saveType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@_saveType, dest); }
        if (value.dataList != null) {
            List<CUserGameData> 列表 = value.@dataList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CUserGameData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads _saveType and appends dataList entries in wire order, keeping an existing list.
    /// </summary>
    private static CUserDataPacket Read(CUserDataPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserDataPacket(), source);
                }
                value.@_saveType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserDataPacket(), source);
                }
                var dataList_列表 = value.dataList;
                List<CUserGameData> dataList_正在读取的列表 = dataList_列表;
                if (dataList_列表 == null) {
                    dataList_列表 = new List<CUserGameData>();
                }
                int 域 = source.FieldNumber;
                do
                {
                    List<CUserGameData> dataList_当前列表 = dataList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CUserGameData value_dataList = Read((CUserGameData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    dataList_当前列表.Add(value_dataList);
                }
                while (source.TryReadFieldHeader(域));
                if (dataList_正在读取的列表 != dataList_列表) {
                    value.@dataList = dataList_列表;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserDataPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CUserDataPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes up to five fields of a CRewardData: type (1) and count (3) as Int32, assetCode (2)
    /// and itemId (4) as Int64, and resultStr (5) as a string. Each is omitted at zero or null.
    /// </summary>
    private static void Write(CRewardData value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CRewardData)) ThrowUnexpectedSubtype(typeof(CRewardData), value.GetType());
        if (value.@type != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@type, dest); }
        if (value.@assetCode != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@assetCode, dest); }
        if (value.@count != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@count, dest); }
        if (value.@itemId != 0L) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(value.@itemId, dest); }
        if (value.@resultStr != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@resultStr, dest); }
    }
    /// <summary>
    /// Reads the CRewardData fields with matching widths: ReadInt64 for 2 and 4, ReadInt32 for 1
    /// and 3.
    /// </summary>
    private static CRewardData Read(CRewardData value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
                }
                value.@type = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
                }
                value.@assetCode = source.ReadInt64();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
                }
                value.@count = source.ReadInt32();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
                }
                value.@itemId = source.ReadInt64();
                break;
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
                }
                string resultStr_值 = source.ReadString();
                if (resultStr_值 != null) {
                    value.@resultStr = resultStr_值;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CRewardData(), source);
        }
        return value;
    }
    /// <summary>
    /// Writes reqType (1), the booleans isSave (2) and showUI (3) only when true, rewardList
    /// entries as field-4 sub-items, then up to four strings under fields 5 to 8.
    /// </summary>
    private static void Write(CUserRewardPacket value, ProtoBuf.ProtoWriter dest) {
        if (value.GetType() != typeof(CUserRewardPacket)) ThrowUnexpectedSubtype(typeof(CUserRewardPacket), value.GetType());
        if (value.@reqType != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(value.@reqType, dest); }
        // A false isSave writes nothing, and a true one writes 0x10 0x01.
        if (value.@isSave) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@isSave, dest); }
        if (value.@showUI) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(value.@showUI, dest); }
        if (value.rewardList != null) {
            List<CRewardData> 列表 = value.@rewardList;
            for (int 索引 = 0, 计数 = 列表.Count; 索引 < 计数; ++索引)
            {
                CRewardData o = 列表[索引];
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(o, dest);
                Write(o, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        if (value.@paramStr != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@paramStr, dest); }
        if (value.@resultStr1 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@resultStr1, dest); }
        if (value.@resultStr2 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@resultStr2, dest); }
        if (value.@resultStr3 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(value.@resultStr3, dest); }
    }
    /// <summary>
    /// Reads CUserRewardPacket fields. Field 4 entries append to rewardList as new CRewardData
    /// objects, and the four strings replace the current ones only when non-null.
    /// </summary>
    private static CUserRewardPacket Read(CUserRewardPacket value, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        switch (num) {
            case 1:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                value.@reqType = source.ReadInt32();
                break;
            case 2:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                value.@isSave = source.ReadBoolean();
                break;
            case 3:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                value.@showUI = source.ReadBoolean();
                break;
            case 4:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                var rewardList_列表 = value.rewardList;
                List<CRewardData> rewardList_正在读取的列表 = rewardList_列表;
                if (rewardList_列表 == null) {
                    rewardList_列表 = new List<CRewardData>();
                }
                // Field 4 here, so only adjacent reward entries are gathered per pass. A later,
                // separate field-4 run appends to the same list.
                int 域 = source.FieldNumber;
                do
                {
                    List<CRewardData> rewardList_当前列表 = rewardList_列表;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    CRewardData value_rewardList = Read((CRewardData)null, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    rewardList_当前列表.Add(value_rewardList);
                }
                while (source.TryReadFieldHeader(域));
                if (rewardList_正在读取的列表 != rewardList_列表) {
                    value.@rewardList = rewardList_列表;
                }
                break;
            // The strings in fields 5 to 8 follow one pattern: read into a local, and assign only
            // when non-null.
            case 5:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                string paramStr_值 = source.ReadString();
                if (paramStr_值 != null) {
                    value.@paramStr = paramStr_值;
                }
                break;
            case 6:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                string resultStr1_值 = source.ReadString();
                if (resultStr1_值 != null) {
                    value.@resultStr1 = resultStr1_值;
                }
                break;
            case 7:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                string resultStr2_值 = source.ReadString();
                if (resultStr2_值 != null) {
                    value.@resultStr2 = resultStr2_值;
                }
                break;
            case 8:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                string resultStr3_值 = source.ReadString();
                if (resultStr3_值 != null) {
                    value.@resultStr3 = resultStr3_值;
                }
                break;
            default:
                if(value == null) {
                    ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
                }
                source.SkipField();
                break;
        }
        if (value == null) {
            ProtoBuf.ProtoReader.NoteObject(value = new CUserRewardPacket(), source);
        }
        return value;
    }
    /// <summary>
    /// Gives the key for an exact type, or -1 when the type is not in the table. This covers
    /// derived classes and unrelated types, and the base class takes -1 to mean this model cannot
    /// handle the type. For example, typeof(CScoreData) returns 23.
    /// </summary>
    protected override int GetKeyImpl(Type type) {
        int value;
    	return knownTypes.TryGetValue(type, out value) ? value : -1;
    }
    /// <summary>
    /// The object arrives untyped and is cast to the class registered under key. The cast assumes
    /// the key was looked up for this object's own type, so a mismatched pair fails with
    /// InvalidCastException. Each Write then checks for derived types itself.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
    	switch (key) {
    		case 0: Write((CHeartData)value, dest); break;
    		case 1: Write((CGuildPacket)value, dest); break;
    		case 2: Write((CBuildData)value, dest); break;
    		case 3: Write((CBuildPacket)value, dest); break;
    		case 4: Write((CAchiveData)value, dest); break;
    		case 5: Write((CUserAchiveData)value, dest); break;
    		case 6: Write((CEnemyData)value, dest); break;
    		case 7: Write((CEnemyPacket)value, dest); break;
    		case 8: Write((CKnightInfo)value, dest); break;
    		case 9: Write((CGuildKnightList)value, dest); break;
    		case 10: Write((CPvpRankData)value, dest); break;
    		case 11: Write((CPvpRankPacket)value, dest); break;
    		case 12: Write((CEquipItemData)value, dest); break;
    		case 13: Write((CEquipItemPacket)value, dest); break;
    		case 14: Write((CFriendData)value, dest); break;
    		case 15: Write((CFriendPacket)value, dest); break;
    		case 16: Write((CGameItemData)value, dest); break;
    		case 17: Write((CGameItemPacket)value, dest); break;
    		case 18: Write((CKnightData)value, dest); break;
    		case 19: Write((CKnightPacket)value, dest); break;
    		case 20: Write((CMailData)value, dest); break;
    		case 21: Write((CMailPacket)value, dest); break;
    		case 22: Write((CStageClearPacket)value, dest); break;
    		case 23: Write((CScoreData)value, dest); break;
    		case 24: Write((CStageScorePacket)value, dest); break;
    		case 25: Write((CWeeklyKnight)value, dest); break;
    		case 26: Write((CStageStartPacket)value, dest); break;
    		case 27: Write((CUserGameData)value, dest); break;
    		case 28: Write((CUserDataPacket)value, dest); break;
    		case 29: Write((CRewardData)value, dest); break;
    		case 30: Write((CUserRewardPacket)value, dest); break;
    		// An unknown key writes no bytes and raises nothing, so the caller sees an empty body.
    		default: break; // exit switch
    	}
    }
    /// <summary>
    /// value is either null, meaning create a new object, or an existing instance to merge into.
    /// Casting null to a class succeeds, so null reaches each Read unchanged. Every Read returns a
    /// non-null object, so null comes back only for an unknown key.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
    	switch (key) {
    		case 0: return Read((CHeartData)value, source);
    		case 1: return Read((CGuildPacket)value, source);
    		case 2: return Read((CBuildData)value, source);
    		case 3: return Read((CBuildPacket)value, source);
    		case 4: return Read((CAchiveData)value, source);
    		case 5: return Read((CUserAchiveData)value, source);
    		case 6: return Read((CEnemyData)value, source);
    		case 7: return Read((CEnemyPacket)value, source);
    		case 8: return Read((CKnightInfo)value, source);
    		case 9: return Read((CGuildKnightList)value, source);
    		case 10: return Read((CPvpRankData)value, source);
    		case 11: return Read((CPvpRankPacket)value, source);
    		case 12: return Read((CEquipItemData)value, source);
    		case 13: return Read((CEquipItemPacket)value, source);
    		case 14: return Read((CFriendData)value, source);
    		case 15: return Read((CFriendPacket)value, source);
    		case 16: return Read((CGameItemData)value, source);
    		case 17: return Read((CGameItemPacket)value, source);
    		case 18: return Read((CKnightData)value, source);
    		case 19: return Read((CKnightPacket)value, source);
    		case 20: return Read((CMailData)value, source);
    		case 21: return Read((CMailPacket)value, source);
    		case 22: return Read((CStageClearPacket)value, source);
    		case 23: return Read((CScoreData)value, source);
    		case 24: return Read((CStageScorePacket)value, source);
    		case 25: return Read((CWeeklyKnight)value, source);
    		case 26: return Read((CStageStartPacket)value, source);
    		case 27: return Read((CUserGameData)value, source);
    		case 28: return Read((CUserDataPacket)value, source);
    		case 29: return Read((CRewardData)value, source);
    		case 30: return Read((CUserRewardPacket)value, source);
    		// An unknown key reads nothing from source and returns null, leaving the reader where
    		// it was.
    		default: return null;
    	}
    }
}
