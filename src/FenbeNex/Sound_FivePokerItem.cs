/*
 * Describes one protobuf-net row with the same shape as the other sound item classes: an int id on
 * tag 1, and description, name and remarks strings on tags 2, 3 and 4. Only the contract name
 * differs, which matters for a generated schema but not for the bytes, so the same payload decodes
 * into any of these classes. Each property and its Get/Set pair wrap one shared private field.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Sound_FivePokerItem")]
    public class Sound_FivePokerItem : global::ProtoBuf.IExtensible
    {
        private string _mSoundDescription = string.Empty;

        private string _mSoundName = string.Empty;

        private string _mRemarks = string.Empty;

        /// <summary>
        /// Starts at zero, and its declared default is zero, so an id of 0 is skipped when writing.
        /// An id of 7 is written as the key byte 8 followed by the value byte 7.
        /// </summary>
        private int _mSoundID;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSoundID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        /// <summary>
        /// These share the backing fields with the properties above, so both routes read and set
        /// the same state. A null string passed to a setter is not written and reads back empty.
        /// </summary>
        public int GetSoundId() { return _mSoundID; }
        public void SetSoundId(int soundId) { _mSoundID = soundId; }

        public string GetSoundDescription() { return _mSoundDescription; }
        public void SetSoundDescription(string soundDescription) { _mSoundDescription = soundDescription; }

        public string GetSoundName() { return _mSoundName; }
        public void SetSoundName(string soundName) { _mSoundName = soundName; }

        public string GetRemarks() { return _mRemarks; }
        public void SetRemarks(string remarks) { _mRemarks = remarks; }

        /// <summary>
        /// A lazily created holder for tags outside 1 to 4. The explicit interface method that
        /// follows can only be reached through an IExtensible reference.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
