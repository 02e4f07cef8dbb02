/*
 * Defines a protobuf-net message wrapping a list of sound records; each record stores an integer
 * ID and description, name and remarks strings. Deserialization creates items with the
 * parameterless constructor, fills properties matched by field number and appends the items to the
 * outer list. The Get/Set helpers and the properties share backing fields, so they can be mixed
 * freely. Each class also carries an extension object, which lets fields unknown to this code be
 * kept and written back out.
 */
namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Sound_BanderSKItem")]
    public class Sound_BanderSKItem : global::ProtoBuf.IExtensible
    {
        private int _mSoundID;
        /// <summary>
        /// Holds fields this class does not declare; protobuf-net allocates it only when called
        /// with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private string _mSoundDescription = "";
        private string _mSoundName = "";
        private string _mRemarks = "";
        public Sound_BanderSKItem() {}
        
        /// <summary>
        /// This is field 2 on the wire. Since "" is the declared default, an empty description is
        /// not written, and an absent field leaves the initializer's "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        /// <summary>
        /// The ID is field 1 even though it is declared last, because numbers rather than order
        /// define the layout. Under TwosComplement, 100 takes one byte, -1 takes ten, and 0 is
        /// skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        public int GetSoundId()
        {
            return _mSoundID;
        }
        public void SetSoundId(int soundId)
        {
            _mSoundID = soundId;
        }
        public string GetSoundDescription()
        {
            return _mSoundDescription;
        }
        public void SetSoundDescription(string soundDescription)
        {
            _mSoundDescription = soundDescription;
        }
        public string GetSoundName()
        {
            return _mSoundName;
        }
        public void SetSoundName(string soundName)
        {
            _mSoundName = soundName;
        }
        public string GetRemarks()
        {
            return _mRemarks;
        }
        public void SetRemarks(string remarks)
        {
            _mRemarks = remarks;
        }

        /// <summary>
        /// Lets protobuf-net fetch or create the extension store through the field reference.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Sound_BanderSK")]
    public class Sound_BanderSK : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Getter-only and readonly, so protobuf-net adds decoded items to this instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Sound_BanderSKItem> _mSzDataList = new global::System.Collections.Generic.List<Sound_BanderSKItem>();
        private global::ProtoBuf.IExtension extensionObject;
        public Sound_BanderSK() {}
        
        [global::ProtoBuf.ProtoMember(1, Name="mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Sound_BanderSKItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        /// <summary>
        /// Returns the same list instance, so caller changes are what the next serialization
        /// writes.
        /// </summary>
        public global::System.Collections.Generic.List<Sound_BanderSKItem> GetDataList()
        {
            return _mSzDataList;
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
