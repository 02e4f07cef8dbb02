/*
 * Declares a protobuf-net table of six-field language entries and the wrapper message that holds
 * them as one repeated list at tag 1. The entry type mirrors the PRISALIX item field for field,
 * and only the contract names differ. Since names only appear in generated schemas, the encoded
 * bytes are interchangeable between the two. Properties and Get/Set pairs share backing fields,
 * and no member checks ids or text.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace FenbeNex
{
    /// <summary>
    /// Same tag layout as Language_PRISALIXItem: 1 id, 2 cn, 3 en, 4 vi, 5 th, 6 in. Changing a tag
    /// number breaks stored data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_SDDELUXEItem")]
    public class Language_SDDELUXEItem : IExtensible
    {
        /// <summary>
        /// Tag 1, written as a varint via TwosComplement. An id of 0 equals the default and is not
        /// written at all; 127 fits in one byte, and 128 needs two (0x80 0x01).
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
        /// Empty rather than null at construction, matching the DefaultValue, so an unset string
        /// costs no bytes when written.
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
        private string _thValue = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        /// <summary>
        /// Tag 6 is the last declared field. Any higher tag met while reading lands in
        /// extensionObject instead of a property.
        /// </summary>
        private string _inValue = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Lazily created store for undeclared fields. It is filled during deserialization and
        /// written back out on serialization.
        /// </summary>
        private IExtension extensionObject;

        public void SetThValue(string value)
        {
            _thValue = value;
        }

        public string GetEnValue()
        {
            return _enValue;
        }

        public int GetMId()
        {
            return _mID;
        }

        public void SetInValue(string value)
        {
            _inValue = value;
        }

        public void SetEnValue(string value)
        {
            _enValue = value;
        }

        public string GetInValue()
        {
            return _inValue;
        }

        public string GetThValue()
        {
            return _thValue;
        }

        /// <summary>
        /// Delegates to the protobuf-net helper, which creates the store only when createIfMissing
        /// is true and otherwise may return null.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public void SetMId(int value)
        {
            _mID = value;
        }

        public void SetCnValue(string value)
        {
            _cnValue = value;
        }

        public string GetCnValue()
        {
            return _cnValue;
        }

        public void SetViValue(string value)
        {
            _viValue = value;
        }

        public string GetViValue()
        {
            return _viValue;
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_SDDELUXE")]
    public class Language_SDDELUXE : IExtensible
    {
        /// <summary>
        /// Never reassigned. protobuf-net fills it through the getter, appending each decoded entry
        /// in stream order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_SDDELUXEItem> _mSzDataList = new global::System.Collections.Generic.List<Language_SDDELUXEItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_SDDELUXEItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        /// <summary>
        /// Returns the live list, not a copy, so adding or removing entries here changes the
        /// wrapper's serialized output.
        /// </summary>
        public List<Language_SDDELUXEItem> GetDataList()
        {
            return _mSzDataList;
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
