/*
 * Defines protobuf-net message contracts for localized string tables. Each *Item record holds an
 * integer mID plus several per-language strings, and each container keeps a list of those records
 * as repeated field 1. Deserializing a container adds one item per encoded record, in stream
 * order, and serializing writes them back the same way. Two item layouts are used: mID, enValue,
 * thValue and inValue on tags 1 to 4, or mID, cnValue, enValue, viValue, thValue and inValue on
 * tags 1 to 6. Every class keeps fields with undeclared tags in an extension object, so they
 * survive a read and write cycle.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace FenbeNex
{
    /// <summary>
    /// The contract name matters only to schema-level features such as name lookup or .proto
    /// export. Encoded bytes carry just tag numbers, so renaming the class leaves stored data
    /// readable, while renumbering a tag does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_BanderQItem")]
    [System.Serializable]
    public class Language_BanderQItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts at 0, which equals the declared default. A record with mID 0 therefore writes no
        /// tag-1 field and reads back as 0.
        /// </summary>
        private int _mID;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: mID 5 becomes key byte 8, which is
        /// (1&lt;&lt;3)|0, then value byte 5, two bytes in all. A negative mID such as -1 is
        /// sign-extended to 64 bits and takes ten value bytes. Changing this DataFormat changes how
        /// already stored bytes decode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// These "" initializers match the DefaultValue("") attributes. An empty string is skipped
        /// on write, and an absent field leaves the initializer in place, so empty and missing both
        /// read back as "". If an initializer and its attribute ever differed, a round trip would
        /// change the value.
        /// </summary>
        private string _enValue = "";
        private string _thValue = "";
        private string _inValue = "";
        /// <summary>
        /// Declared ahead of enValue, yet the tag, not the position in the class, fixes its
        /// identity. Its key byte on the wire is (4&lt;&lt;3)|2 = 34, wire type 2 being
        /// length-delimited.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Tag 2 means English in this record. In the TELRIVEX, CasinoRoulette, Domino and
        /// FIVEDRAGON records, tag 2 means Chinese. Files of one layout therefore cannot be read as
        /// the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Tag 3 string, key byte (3&lt;&lt;3)|2 = 26. An empty value emits nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// The Get/Set pairs read and write the same backing fields as the properties, with no
        /// checks. A null passed to a setter is stored as is, so the matching getter then returns
        /// null rather than "".
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Null until the library asks for it with createIfMissing true. It keeps fields whose tags
        /// no property here declares. For example, a six-field record decoded with this type puts
        /// its tag-2 text in enValue, tag 3 in thValue and tag 4 in inValue, and parks tags 5 and 6
        /// here to be written out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit implementation, reachable only through IExtensible. The field is passed by ref
        /// so that an extension object created on demand is stored back into this instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container message whose only content is the item list.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_BanderQ")]
    [global::System.Serializable]
    public class Language_BanderQ : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and created once, so the library fills this same instance during
        /// deserialization. Merging data into an existing object appends to the items already
        /// present instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_BanderQItem> _mSzDataList = new global::System.Collections.Generic.List<Language_BanderQItem>();
        /// <summary>
        /// Each list entry is written as its own length-prefixed submessage with key byte
        /// (1&lt;&lt;3)|2 = 10. An empty list emits no bytes. Order is kept, and duplicate mIDs
        /// stay as separate entries because nothing here checks them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_BanderQItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Returns the very list behind mSzDataList, not a copy. A caller that adds or removes
        /// entries changes what the next serialization writes.
        /// </summary>
        public global::System.Collections.Generic.List<Language_BanderQItem> GetMSzDataList() { return _mSzDataList; }

        /// <summary>
        /// Keeps unknown container-level fields, for example a tag 2 from another layout, so they
        /// are written out again instead of being dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags 1 to 4 match Language_BanderQItem exactly, so bytes written by either type decode into
    /// the other with every value in the same property.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_BanderSKItem")]
    [global::System.Serializable]
    public class Language_BanderSKItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Zero is the default and is therefore never written.
        /// </summary>
        private int _mID;
        /// <summary>
        /// Plain varint encoding: mID 300 becomes key byte 8 followed by the two bytes 172 and 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// Each string starts as "", matching its DefaultValue, so absent tags read back as empty.
        /// </summary>
        private string _enValue = "";
        private string _thValue = "";
        private string _inValue = "";
        /// <summary>
        /// Tag 4 is listed before tags 2 and 3, which has no effect on how the fields are
        /// identified.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Tag 2 here holds the same slot as enValue in Language_BanderQItem, key byte 18.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Tag 3, key byte 26.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// The accessors bypass nothing and add nothing: each pair shares the backing field with
        /// its property.
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Lazily created store for undeclared tags, kept per instance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to the library helper, which writes any newly created extension back through
        /// the ref argument.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container for Language_BanderSKItem records, with the same single repeated field 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_BanderSK")]
    [global::System.Serializable]
    public class Language_BanderSK : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Only a getter exists, so deserialization adds into this list. An instance that is reused
        /// keeps its earlier entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_BanderSKItem> _mSzDataList = new global::System.Collections.Generic.List<Language_BanderSKItem>();
        /// <summary>
        /// Each record is length-prefixed under key byte 10. A zero-length submessage decodes to an
        /// item with mID 0 and all strings "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_BanderSKItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Same list instance as the property, so outside changes are visible here.
        /// </summary>
        public global::System.Collections.Generic.List<Language_BanderSKItem> GetMSzDataList() { return _mSzDataList; }

        /// <summary>
        /// Holds container-level fields this contract does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same four-tag layout as the other Bander items, here with members declared in tag order.
    /// Data from any four-field type fits this one.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_Big2Item")]
    [global::System.Serializable]
    public class Language_Big2Item : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing field for tag 1. An unset value of 0 is not emitted.
        /// </summary>
        private int _mID;
        /// <summary>
        /// mID 1 encodes as the two bytes 8 and 1. Larger values add varint bytes, seven bits per
        /// byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// Empty by default. Writing "" produces no tag-2 field.
        /// </summary>
        private string _enValue = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Backing field for tag 3, empty unless a value is set or read.
        /// </summary>
        private string _thValue = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// Backing field for tag 4. If tag 4 is absent from the input, it stays "".
        /// </summary>
        private string _inValue = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Direct field access with no validation; null is stored unchanged.
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Stores tags outside 1 to 4, for example tags 5 and 6 from a six-field record, so that
        /// writing this item back emits them again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container for Language_Big2Item records.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_Big2")]
    [global::System.Serializable]
    public class Language_Big2 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Filled in place by the library, since no setter exists. Its count equals the number of
        /// field-1 submessages read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_Big2Item> _mSzDataList = new global::System.Collections.Generic.List<Language_Big2Item>();
        /// <summary>
        /// Repeated submessages under key byte 10, in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_Big2Item> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Returns the live list, not a snapshot.
        /// </summary>
        public global::System.Collections.Generic.List<Language_Big2Item> GetMSzDataList() { return _mSzDataList; }

        /// <summary>
        /// Extension storage for unknown container fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Six-tag layout: mID on tag 1, then five strings on tags 2 to 6.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_TELRIVEXItem")]
    [global::System.Serializable]
    public class Language_TELRIVEXItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 again, encoded the same way as in the four-field items.
        /// </summary>
        private int _mID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// Tag 2, key byte 18. Data from a four-field writer lands here: its enValue reads as
        /// cnValue, its thValue as enValue and its inValue as viValue, while thValue and inValue
        /// stay "".
        /// </summary>
        private string _cnValue = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cnValue
        {
            get { return _cnValue; }
            set { _cnValue = value; }
        }
        /// <summary>
        /// Tag 3, key byte 26, one tag higher than the four-field enValue.
        /// </summary>
        private string _enValue = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Tag 4, key byte 34. A four-field reader would place this text in its inValue.
        /// </summary>
        private string _viValue = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string viValue
        {
            get { return _viValue; }
            set { _viValue = value; }
        }
        /// <summary>
        /// Tag 5, key byte 42. Four-field types keep this value only in their extension object.
        /// </summary>
        private string _thValue = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// Tag 6, key byte 50, the highest tag in any record here.
        /// </summary>
        private string _inValue = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Accessors share storage with the properties; setting through either path changes both.
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetCnValue() { return _cnValue; }
        public void SetCnValue(string value) { _cnValue = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetViValue() { return _viValue; }
        public void SetViValue(string value) { _viValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Keeps tags above 6 or any other undeclared tag across a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container for Language_TELRIVEXItem records as repeated field 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_TELRIVEX")]
    [global::System.Serializable]
    public class Language_TELRIVEX : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly list filled in place on read; merging appends.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_TELRIVEXItem> _mSzDataList = new global::System.Collections.Generic.List<Language_TELRIVEXItem>();
        /// <summary>
        /// Each Language_TELRIVEXItem is a length-prefixed entry under key byte 10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_TELRIVEXItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Hands out the backing list itself.
        /// </summary>
        public global::System.Collections.Generic.List<Language_TELRIVEXItem> GetMSzDataList() { return _mSzDataList; }

        /// <summary>
        /// Unknown container-level fields end up here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same five-language tag layout as Language_TELRIVEXItem.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_CasinoRouletteItem")]
    [global::System.Serializable]
    public class Language_CasinoRouletteItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1, omitted when 0.
        /// </summary>
        private int _mID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// Tag 2, key byte 18. It starts as "" and stays so when absent.
        /// </summary>
        private string _cnValue = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cnValue
        {
            get { return _cnValue; }
            set { _cnValue = value; }
        }
        /// <summary>
        /// Tag 3, key byte 26.
        /// </summary>
        private string _enValue = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Tag 4, key byte 34.
        /// </summary>
        private string _viValue = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string viValue
        {
            get { return _viValue; }
            set { _viValue = value; }
        }
        /// <summary>
        /// Tag 5, key byte 42.
        /// </summary>
        private string _thValue = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// Tag 6, key byte 50.
        /// </summary>
        private string _inValue = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// The plain pairs mirror the properties exactly and store null unchanged.
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetCnValue() { return _cnValue; }
        public void SetCnValue(string value) { _cnValue = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetViValue() { return _viValue; }
        public void SetViValue(string value) { _viValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Per-instance store for undeclared tags, created on first need.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container for Language_CasinoRouletteItem records under repeated field 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_CasinoRoulette")]
    [global::System.Serializable]
    public class Language_CasinoRoulette : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Receives decoded items in stream order, added to whatever the instance already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_CasinoRouletteItem> _mSzDataList = new global::System.Collections.Generic.List<Language_CasinoRouletteItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_CasinoRouletteItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Same reference as mSzDataList.
        /// </summary>
        public global::System.Collections.Generic.List<Language_CasinoRouletteItem> GetMSzDataList() { return _mSzDataList; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same five-language tag layout as Language_TELRIVEXItem.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_DominoItem")]
    [global::System.Serializable]
    public class Language_DominoItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 backing field; the default 0 is not written.
        /// </summary>
        private int _mID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// Tag 2 backing field, "" by default.
        /// </summary>
        private string _cnValue = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cnValue
        {
            get { return _cnValue; }
            set { _cnValue = value; }
        }
        /// <summary>
        /// Tag 3 backing field.
        /// </summary>
        private string _enValue = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Tag 4 backing field.
        /// </summary>
        private string _viValue = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string viValue
        {
            get { return _viValue; }
            set { _viValue = value; }
        }
        /// <summary>
        /// Tag 5 backing field.
        /// </summary>
        private string _thValue = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// Tag 6 backing field. An empty value adds no bytes.
        /// </summary>
        private string _inValue = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Unchecked accessors over the same fields as the properties.
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetCnValue() { return _cnValue; }
        public void SetCnValue(string value) { _cnValue = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetViValue() { return _viValue; }
        public void SetViValue(string value) { _viValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Retains undeclared fields so that rewriting a decoded record keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container for Language_DominoItem records.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_Domino")]
    [global::System.Serializable]
    public class Language_Domino : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created once; decoded entries are appended here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_DominoItem> _mSzDataList = new global::System.Collections.Generic.List<Language_DominoItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_DominoItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Live list, not a copy.
        /// </summary>
        public global::System.Collections.Generic.List<Language_DominoItem> GetMSzDataList() { return _mSzDataList; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same five-language tag layout as Language_TELRIVEXItem.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Language_FIVEDRAGONItem")]
    [global::System.Serializable]
    public class Language_FIVEDRAGONItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 backing field. Records decoded without tag 1 read as mID 0, indistinguishable from
        /// an explicit 0.
        /// </summary>
        private int _mID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }
        /// <summary>
        /// Tag 2 backing field, key byte 18 on the wire.
        /// </summary>
        private string _cnValue = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cnValue
        {
            get { return _cnValue; }
            set { _cnValue = value; }
        }
        /// <summary>
        /// Tag 3 backing field, key byte 26.
        /// </summary>
        private string _enValue = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        /// <summary>
        /// Tag 4 backing field, key byte 34.
        /// </summary>
        private string _viValue = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string viValue
        {
            get { return _viValue; }
            set { _viValue = value; }
        }
        /// <summary>
        /// Tag 5 backing field, key byte 42.
        /// </summary>
        private string _thValue = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// Tag 6 backing field, key byte 50.
        /// </summary>
        private string _inValue = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// These pairs read and write the same fields as the properties, with no defaults applied
        /// to null.
        /// </summary>
        public int GetMID() { return _mID; }
        public void SetMID(int value) { _mID = value; }
        public string GetCnValue() { return _cnValue; }
        public void SetCnValue(string value) { _cnValue = value; }
        public string GetEnValue() { return _enValue; }
        public void SetEnValue(string value) { _enValue = value; }
        public string GetViValue() { return _viValue; }
        public void SetViValue(string value) { _viValue = value; }
        public string GetThValue() { return _thValue; }
        public void SetThValue(string value) { _thValue = value; }
        public string GetInValue() { return _inValue; }
        public void SetInValue(string value) { _inValue = value; }
        /// <summary>
        /// Extension storage for tags this item does not declare, re-emitted when the item is
        /// written.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
