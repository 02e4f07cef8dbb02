/*
 * Provides the SUPERDRAGON language table as protobuf-net messages. Each entry has an int id at
 * tag 1 and cn, en, vi, th and in strings at tags 2 to 6, and the wrapper holds entries in one
 * repeated field. The tag layout matches the PRISALIX, SDDELUXE and SICBO entries, so their
 * encoded bytes decode into this type too. Access goes through either the properties or the
 * Get/Set methods, both bound to the same fields.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_SUPERDRAGONItem")]
    public class Language_SUPERDRAGONItem : IExtensible
    {
        /// <summary>
        /// Varint encoded. With IsRequired false and a default of 0, an id of 0 is
        /// indistinguishable on the wire from an absent one.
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
        /// Starting empty means a decoded entry lacking tag 2 reports an empty string, not null.
        /// </summary>
        private string _cnValue = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cnValue
        {
            get { return _cnValue; }
            set { _cnValue = value; }
        }
        private string _enValue = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        private string _viValue = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string viValue
        {
            get { return _viValue; }
            set { _viValue = value; }
        }
        /// <summary>
        /// The tag 5 key is 0x2A. A value of "ok" would be written as 0x2A 0x02 followed by the two
        /// character bytes.
        /// </summary>
        private string _thValue = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        private string _inValue = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Null until requested. It keeps fields outside tags 1 to 6 so that re-serializing does
        /// not drop them.
        /// </summary>
        private IExtension extensionObject;

        public string GetCnValue()
        {
            return _cnValue;
        }

        public void SetCnValue(string value)
        {
            _cnValue = value;
        }

        public void SetInValue(string value)
        {
            _inValue = value;
        }

        public void SetThValue(string value)
        {
            _thValue = value;
        }

        public void SetEnValue(string value)
        {
            _enValue = value;
        }

        public string GetThValue()
        {
            return _thValue;
        }

        /// <summary>
        /// Passing createIfMissing false reads the store without allocating it, so the result may
        /// be null.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public void SetViValue(string value)
        {
            _viValue = value;
        }

        public string GetEnValue()
        {
            return _enValue;
        }

        public void SetMId(int value)
        {
            _mID = value;
        }

        public string GetViValue()
        {
            return _viValue;
        }

        public int GetMId()
        {
            return _mID;
        }

        public string GetInValue()
        {
            return _inValue;
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_SUPERDRAGON")]
    public class Language_SUPERDRAGON : IExtensible
    {
        /// <summary>
        /// A single list instance for the wrapper's whole life. The property has no setter, so
        /// protobuf-net appends decoded entries to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_SUPERDRAGONItem> _mSzDataList = new global::System.Collections.Generic.List<Language_SUPERDRAGONItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_SUPERDRAGONItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        /// <summary>
        /// Returns the same list object as the mSzDataList property, without copying.
        /// </summary>
        public List<Language_SUPERDRAGONItem> GetDataList()
        {
            return _mSzDataList;
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
