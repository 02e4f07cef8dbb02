/*
 * Holds one protobuf-net row: an int id on tag 1 and three strings on tags 2 to 4. Each value has
 * one private field, used by both its property and its Get/Set pair. Members are declared out of
 * tag order, but protobuf-net writes by tag number, so declaration order does not affect the
 * bytes.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sound_FiveDragonItem")]
    public class Sound_FiveDragonItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Strings start empty to match DefaultValue(""), so empty values are not written and
        /// absent tags read back empty.
        /// </summary>
        private string _mSoundDescription = string.Empty;

        private string _mSoundName = string.Empty;

        private string _mRemarks = string.Empty;
        private int _mSoundID;

        [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }

        /// <summary>
        /// Collects any tags other than 1 to 4 found while reading, created lazily through
        /// Extensible.GetExtensionObject, so they can be written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        /// <summary>
        /// The setters accept null without checking. A null string is not written, so after a round
        /// trip it reads back as the empty initializer.
        /// </summary>
        public int GetSoundId() { return _mSoundID; }
        public void SetSoundId(int soundId) { _mSoundID = soundId; }

        public string GetSoundDescription() { return _mSoundDescription; }
        public void SetSoundDescription(string soundDescription) { _mSoundDescription = soundDescription; }

        public string GetSoundName() { return _mSoundName; }
        public void SetSoundName(string soundName) { _mSoundName = soundName; }

        public string GetRemarks() { return _mRemarks; }
        public void SetRemarks(string remarks) { _mRemarks = remarks; }
    }
}
