/*
 * Defines protobuf-net message contracts for sound tables. Five container messages each carry one
 * repeated field, tag 1, of item messages. The item messages share one four-field layout: an int
 * ID in tag 1 and description, name and remarks strings in tags 2 to 4. Decoding a container fills
 * its readonly list, and callers then read or change each item through its properties or through
 * the Get/Set methods, which touch the same backing fields. Every class implements IExtensible, so
 * fields it does not declare are kept in a per-instance extension object and written back on
 * re-serialization. No state is shared between instances.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// Container message whose only declared wire content is tag 1, a repeated run of
    /// Sound_LotteryItem messages. An empty list writes nothing, and decoding input without tag 1
    /// leaves the list empty, not null.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_Lottery")]
    [Serializable]
    public class Sound_Lottery : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created once per instance and never reassigned, so it is never null and every caller
        /// sees the same list. protobuf-net fills it by adding to it, so merging a second payload
        /// into an existing object appends: 3 items merged with 2 more gives 5.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FenbeNex.Sound_LotteryItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Sound_LotteryItem>();

        /// <summary>
        /// Only tag 1 goes on the wire; Name just labels the field in the schema. Renaming is
        /// harmless, but changing the number stops data written earlier from landing in this list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FenbeNex.Sound_LotteryItem> mSzDataList
        {
            // Getter only: callers can add, remove or clear entries but cannot swap in another
            // list.
            get { return _mSzDataList; }
        }


        /// <summary>
        /// Holds fields this contract does not declare, such as tags other than 1 written from a
        /// wider schema, so re-serializing does not drop them. It stays null until protobuf-net
        /// asks for it with creation enabled.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls. The flag says whether to
        /// allocate storage when none exists; the helper stores it through the ref parameter, so
        /// later calls reuse the same object.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public global::System.Collections.Generic.List<FenbeNex.Sound_LotteryItem> GetDataList()
        {
            return _mSzDataList;
        }
    }

    /// <summary>
    /// Same shape as Sound_Lottery, but tag 1 carries Sound_PRISALIXItem messages. Only tags and
    /// wire types are encoded, not type names, so bytes written by one container decode in another
    /// whose item layout is the same.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_PRISALIX")]
    [Serializable]
    public class Sound_PRISALIX : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and filled inline for the same reason as in the other containers: decoding only
        /// adds items, so the list exists even when the payload is empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FenbeNex.Sound_PRISALIXItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Sound_PRISALIXItem>();

        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FenbeNex.Sound_PRISALIXItem> mSzDataList
        {
            get { return _mSzDataList; }
        }


        /// <summary>
        /// Per-instance storage for undeclared fields, separate from that of any other message
        /// object.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Creates the extension storage lazily, only when the flag is true and none exists
            // yet.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public global::System.Collections.Generic.List<FenbeNex.Sound_PRISALIXItem> GetDataList()
        {
            return _mSzDataList;
        }
    }

    /// <summary>
    /// Roulette variant of the container: one repeated tag 1 of Sound_RouletteItem, with no other
    /// declared fields.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_Roulette")]
    [Serializable]
    public class Sound_Roulette : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Never null and never replaced; clearing it before serializing yields an empty message of
        /// zero declared bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FenbeNex.Sound_RouletteItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Sound_RouletteItem>();

        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FenbeNex.Sound_RouletteItem> mSzDataList
        {
            get { return _mSzDataList; }
        }


        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Shared extension helper; passing false returns the current storage, or null when no
            // unknown field has been seen.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public global::System.Collections.Generic.List<FenbeNex.Sound_RouletteItem> GetDataList()
        {
            // Live reference, not a snapshot, so iterating it while another caller adds items
            // throws as for any List.
            return _mSzDataList;
        }
    }

    /// <summary>
    /// SICBO variant of the container, holding Sound_SICBOItem entries under tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_SICBO")]
    [Serializable]
    public class Sound_SICBO : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Inline creation means a freshly constructed instance is already usable: adding items
        /// works without first decoding anything.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FenbeNex.Sound_SICBOItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Sound_SICBOItem>();

        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FenbeNex.Sound_SICBOItem> mSzDataList
        {
            get { return _mSzDataList; }
        }


        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Lets unknown tags read from a payload survive a decode-then-encode cycle of this
            // object.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public global::System.Collections.Generic.List<FenbeNex.Sound_SICBOItem> GetDataList()
        {
            // The same list instance as mSzDataList.
            return _mSzDataList;
        }
    }

    /// <summary>
    /// SDDeluxe variant of the container, holding Sound_SDDeluxeItem entries.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_SDDeluxe")]
    [Serializable]
    public class Sound_SDDeluxe : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and created inline, so the list is never null; decoding appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FenbeNex.Sound_SDDeluxeItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Sound_SDDeluxeItem>();

        /// <summary>
        /// Field 1 holds the repeated Sound_SDDeluxeItem entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FenbeNex.Sound_SDDeluxeItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        /// <summary>
        /// Unknown-field storage for this instance; null until first needed.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Same lazy creation as in the other containers, driven by the flag protobuf-net passes.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }
    }

    /// <summary>
    /// One lottery sound entry with four optional fields. Any field left out of the payload keeps
    /// its initializer: 0 for the ID and "" for the strings.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_LotteryItem")]
    [Serializable]
    public class Sound_LotteryItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Defaults to 0, which is also the value treated as "absent" on the wire.
        /// </summary>
        private int _mSoundID;

        /// <summary>
        /// TwosComplement encodes the int as a plain varint. A negative ID such as -1 is
        /// sign-extended and takes 10 bytes, where 5 takes 1. Because the default is 0 and the
        /// field is optional, an ID of 0 is not written, so 0 and a missing ID read back the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundId(int value)
        {
            _mSoundID = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundDescription(string value)
        {
            _mSoundDescription = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetRemarks(string value)
        {
            _mRemarks = value;
        }

        /// <summary>
        /// Initialized to the empty string, which matches DefaultValue(""), so an empty description
        /// is skipped when writing and a missing one reads back as "" rather than null.
        /// </summary>
        private string _mSoundDescription = string.Empty;

        /// <summary>
        /// Tag 2 is a length-delimited string written as UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            // Accepts null. A null string is not written, so after a round trip it comes back as
            // the empty initializer.
            set { _mSoundDescription = value; }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundName(string value)
        {
            _mSoundName = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetSoundId()
        {
            return _mSoundID;
        }

        /// <summary>
        /// Starts empty for the same reason as the description: the getters never return null for a
        /// decoded item.
        /// </summary>
        private string _mSoundName = string.Empty;

        /// <summary>
        /// Tag 3; the tags, not the declaration order in the class, fix where each field goes on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        private string _mRemarks = string.Empty;

        /// <summary>
        /// Tag 4; like tags 2 and 3, it is omitted whenever its value is the empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }


        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Keeps item fields beyond tag 4, if any arrive, so they are re-emitted on save.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundDescription()
        {
            return _mSoundDescription;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundName()
        {
            return _mSoundName;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetRemarks()
        {
            return _mRemarks;
        }
    }

    /// <summary>
    /// PRISALIX sound entry with the same tag numbers and formats as Sound_LotteryItem, so the
    /// bytes of one decode as the other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_PRISALIXItem")]
    [Serializable]
    public class Sound_PRISALIXItem : global::ProtoBuf.IExtensible
    {
        private int _mSoundID;

        /// <summary>
        /// Varint int under tag 1; 0 is omitted on write and restored by the initializer on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetRemarks(string value)
        {
            // Plain assignment to the tag 4 backing field, the same one the mRemarks setter uses.
            _mRemarks = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetSoundId()
        {
            return _mSoundID;
        }

        /// <summary>
        /// Empty-string start keeps decoded items free of null descriptions.
        /// </summary>
        private string _mSoundDescription = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundDescription(string value)
        {
            _mSoundDescription = value;
        }

        private string _mSoundName = string.Empty;

        /// <summary>
        /// Tag 3, length-delimited, skipped when empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        private string _mRemarks = string.Empty;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundId(int value)
        {
            // Same effect as assigning mSoundID.
            _mSoundID = value;
        }


        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Lazily creates storage for undeclared fields of this item.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetRemarks()
        {
            return _mRemarks;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundName(string value)
        {
            _mSoundName = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundDescription()
        {
            return _mSoundDescription;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundName()
        {
            return _mSoundName;
        }
    }

    /// <summary>
    /// Roulette sound entry with the same four-tag layout as the other item messages.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_RouletteItem")]
    [Serializable]
    public class Sound_RouletteItem : global::ProtoBuf.IExtensible
    {
        private int _mSoundID;

        /// <summary>
        /// Negative IDs are legal but cost 10 bytes each under this encoding; an ID of 0 is not
        /// emitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundId(int value)
        {
            // Bypasses nothing: it sets the same field the serializer reads.
            _mSoundID = value;
        }

        /// <summary>
        /// Matches DefaultValue(""), so an unset description costs no bytes on the wire.
        /// </summary>
        private string _mSoundDescription = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundDescription()
        {
            return _mSoundDescription;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundName()
        {
            return _mSoundName;
        }

        private string _mSoundName = string.Empty;

        /// <summary>
        /// Tag 3 string; empty values are skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        private string _mRemarks = string.Empty;

        /// <summary>
        /// Tag 4 string; a payload carrying it twice keeps the last value, as protobuf-net does for
        /// scalar fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetRemarks(string value)
        {
            _mRemarks = value;
        }


        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Same lazy extension storage as the other messages.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundName(string value)
        {
            _mSoundName = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetSoundId()
        {
            return _mSoundID;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundDescription(string value)
        {
            _mSoundDescription = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetRemarks()
        {
            return _mRemarks;
        }
    }

    /// <summary>
    /// SICBO sound entry with the shared four-tag layout.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_SICBOItem")]
    [Serializable]
    public class Sound_SICBOItem : global::ProtoBuf.IExtensible
    {
        private int _mSoundID;

        /// <summary>
        /// Tag 1 int written as a plain varint, with 0 treated as the default and left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundDescription(string value)
        {
            // Direct write to the tag 2 backing field.
            _mSoundDescription = value;
        }

        /// <summary>
        /// Non-null start value; a missing tag 2 leaves it as "".
        /// </summary>
        private string _mSoundDescription = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundName(string value)
        {
            _mSoundName = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetRemarks(string value)
        {
            _mRemarks = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetSoundId()
        {
            return _mSoundID;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundDescription()
        {
            return _mSoundDescription;
        }

        private string _mSoundName = string.Empty;

        /// <summary>
        /// Tag 3 string, omitted when empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        private string _mRemarks = string.Empty;

        /// <summary>
        /// Tag 4 string, omitted when empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundId(int value)
        {
            _mSoundID = value;
        }


        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Allocates extension storage only when asked to create it.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundName()
        {
            return _mSoundName;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetRemarks()
        {
            return _mRemarks;
        }
    }

    /// <summary>
    /// SDDeluxe sound entry with the shared four-tag layout, the item type of Sound_SDDeluxe's
    /// list.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Sound_SDDeluxeItem")]
    [Serializable]
    public class Sound_SDDeluxeItem : global::ProtoBuf.IExtensible
    {
        private int _mSoundID;

        /// <summary>
        /// 0 is both the initializer and the declared default, so it is never written and always
        /// assumed when the tag is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundId(int value)
        {
            // Same backing field as the mSoundID property.
            _mSoundID = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundDescription(string value)
        {
            _mSoundDescription = value;
        }

        /// <summary>
        /// Empty start value that matches the declared default, so round trips of empty
        /// descriptions cost nothing.
        /// </summary>
        private string _mSoundDescription = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSoundName(string value)
        {
            _mSoundName = value;
        }

        private string _mSoundName = string.Empty;

        /// <summary>
        /// Tag 3 string; changing the number would leave names in existing data unread.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        private string _mRemarks = string.Empty;

        /// <summary>
        /// Tag 4 string; empty remarks are not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }


        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetRemarks(string value)
        {
            _mRemarks = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetSoundId()
        {
            return _mSoundID;
        }


        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a)
        {
            // Creates this item's unknown-field storage on demand.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundDescription()
        {
            return _mSoundDescription;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetSoundName()
        {
            return _mSoundName;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetRemarks()
        {
            return _mRemarks;
        }
    }
}
