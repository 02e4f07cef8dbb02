/*
 * Defines a protobuf-net language table whose entries carry an int id and five strings at tags 1
 * to 6, wrapped in a message with one repeated list. Each property and its matching Get/Set method
 * touch the same private field. The wrapper's GetDataList returns the live list, so edits through
 * it reach the next serialization. Contract names only label the types in schema output; on the
 * wire, fields are identified by tag numbers alone.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_PRISALIXItem")]
    public class Language_PRISALIXItem : IExtensible
    {
        /// <summary>
        /// TwosComplement writes the id as a varint after key 0x08: 5 is one byte, 300 is 0xAC
        /// 0x02, and -1 costs ten bytes.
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
        /// Initialized to empty so a freshly built item never starts with null text here. An empty
        /// value matches the default and is left off the wire.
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
        /// Tag 5 carries a string, which uses wire type 2. Its key byte is therefore 0x2A, followed
        /// by a length and the UTF-8 bytes.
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
        /// Null until protobuf-net or a caller requests it with createIfMissing set. It stores tags
        /// this class doesn't declare.
        /// </summary>
        private IExtension extensionObject;

        public string GetEnValue()
        {
            return _enValue;
        }

        public void SetThValue(string value)
        {
            _thValue = value;
        }

        public int GetMId()
        {
            return _mID;
        }

        public void SetCnValue(string value)
        {
            _cnValue = value;
        }

        public string GetInValue()
        {
            return _inValue;
        }

        public string GetViValue()
        {
            return _viValue;
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. The helper allocates the store on first demand and reuses it after that.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public string GetThValue()
        {
            return _thValue;
        }

        public void SetViValue(string value)
        {
            _viValue = value;
        }

        public string GetCnValue()
        {
            return _cnValue;
        }
        public void SetEnValue(string value)
        {
            _enValue = value;
        }

        public void SetMId(int value)
        {
            _mID = value;
        }

        public void SetInValue(string value)
        {
            _inValue = value;
        }
    }

    /// <summary>
    /// PRISALIX table. The list is readonly and getter-only, so it is filled in place.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_PRISALIX")]
    public class Language_PRISALIX : IExtensible
    {
        /// <summary>
        /// Shared by the property and GetDataList. Since the field is readonly, the list reference
        /// itself never changes; only its contents do.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_PRISALIXItem> _mSzDataList = new global::System.Collections.Generic.List<Language_PRISALIXItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_PRISALIXItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        public List<Language_PRISALIXItem> GetDataList()
        {
            return _mSzDataList;
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
