/*
 * Defines a protobuf-net table of entries, each an int id plus three strings at tags 2 to 4, and a
 * wrapper message that holds them in one repeated field. Properties and Get/Set methods read and
 * write the same backing fields, so either route changes what is serialized. Unlike the six-field
 * tables in this namespace, the English text sits at tag 2 here, so the wire layouts don't match.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_LotteryItem")]
    public class Language_LotteryItem : IExtensible
    {
        /// <summary>
        /// Encoded as a plain varint under TwosComplement: key byte 0x08, then 300 becomes 0xAC
        /// 0x02, while any negative id takes ten bytes.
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
        /// Starts empty rather than null. Because IsRequired is false, a value equal to the empty
        /// default is not written, and a missing tag on read leaves it empty.
        /// </summary>
        private string _enValue = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }
        private string _thValue = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }
        private string _inValue = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }
        /// <summary>
        /// Stays null until GetExtensionObject is called with createIfMissing true. It keeps fields
        /// with unknown tags so they survive a read-write round trip.
        /// </summary>
        private IExtension extensionObject;

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public string GetEnValue()
        {
            return _enValue;
        }

        public string GetThValue()
        {
            return _thValue;
        }

        public void SetInValue(string value)
        {
            _inValue = value;
        }

        public string GetInValue()
        {
            return _inValue;
        }

        public void SetMId(int value)
        {
            _mID = value;
        }

        public void SetThValue(string value)
        {
            _thValue = value;
        }

        public void SetEnValue(string value)
        {
            _enValue = value;
        }

        public int GetMId()
        {
            return _mID;
        }

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_Lottery")]
    public class Language_Lottery : IExtensible
    {
        /// <summary>
        /// Readonly and behind a getter-only property, so protobuf-net adds decoded items to this
        /// existing instance. Reading into a non-empty object appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Language_LotteryItem> _mSzDataList = new global::System.Collections.Generic.List<Language_LotteryItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Language_LotteryItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        public List<Language_LotteryItem> GetDataList()
        {
            return _mSzDataList;
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
