/*
 * Defines a protobuf-net table describing languages. Each entry pairs an int id with two strings
 * and an int at tag 4, and a wrapper message holds the entries in one repeated list. Get/Set
 * methods and properties write the same fields, and GetDataList returns the wrapper's live list.
 * As with the other tables here, that list is filled in place on decode.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LocalizationItem")]
    public class LocalizationItem : IExtensible
    {
        /// <summary>
        /// Varint at tag 1: 300 is sent as 0x08 0xAC 0x02, and zero is omitted as the default.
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
        /// Tag 2, with key 0x12. Empty by default and skipped on write while still empty.
        /// </summary>
        private string _mLanguage = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mLanguage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mLanguage
        {
            get { return _mLanguage; }
            set { _mLanguage = value; }
        }
        private string _mLanguageDes = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mLanguageDes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mLanguageDes
        {
            get { return _mLanguageDes; }
            set { _mLanguageDes = value; }
        }
        /// <summary>
        /// Tag 4, with key 0x20. With an int default of 0 it is omitted when zero, so a decoder
        /// cannot tell 0 from absent.
        /// </summary>
        private int _mCanUse;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mCanUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mCanUse
        {
            get { return _mCanUse; }
            set { _mCanUse = value; }
        }
        /// <summary>
        /// Created on demand to keep fields with tags this class doesn't declare.
        /// </summary>
        private IExtension extensionObject;

        public void SetCanUse(int value)
        {
            _mCanUse = value;
        }

        public void SetLanguage(string value)
        {
            _mLanguage = value;
        }

        public int GetCanUse()
        {
            return _mCanUse;
        }

        public void SetLanguageDes(string value)
        {
            _mLanguageDes = value;
        }

        public string GetLanguage()
        {
            return _mLanguage;
        }

        public int GetMId()
        {
            return _mID;
        }

        public void SetMId(int value)
        {
            _mID = value;
        }

        public string GetLanguageDes()
        {
            return _mLanguageDes;
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Localization")]
    public class Localization : IExtensible
    {
        /// <summary>
        /// Readonly list exposed without a setter, so protobuf-net adds entries into it and never
        /// replaces it. Decoding into an already filled instance appends.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LocalizationItem> _mSzDataList = new global::System.Collections.Generic.List<LocalizationItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LocalizationItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public List<LocalizationItem> GetDataList()
        {
            return _mSzDataList;
        }
    }

}
