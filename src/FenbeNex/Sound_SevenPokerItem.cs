/*
 * Holds one protobuf-net sound row with the same tags as the other sound items: id on 1,
 * description on 2, name on 3 and remarks on 4. Each property and its Get/Set pair wrap one
 * private field. Members are declared in the order name, description, extension, id, remarks, but
 * protobuf-net writes by tag number instead.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sound_SevenPokerItem")]
    public class Sound_SevenPokerItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Strings start as string.Empty to match DefaultValue(""). Empty values are skipped when
        /// writing, so absent tags and empty values read back alike.
        /// </summary>
        private string _mSoundDescription = string.Empty;

        private string _mSoundName = string.Empty;

        private string _mRemarks = string.Empty;
        /// <summary>
        /// Starts at zero, equal to its default, so it is not written. A negative id takes ten
        /// bytes under TwosComplement.
        /// </summary>
        private int _mSoundID;

        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"mSoundName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"mSoundDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        /// <summary>
        /// Stays null until unknown tags arrive or createIfMissing is true.
        /// Extensible.GetExtensionObject then creates it through the ref field.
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
        [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"mRemarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }

        /// <summary>
        /// These read and write the same fields as the properties, so either route changes what is
        /// serialized. The setters take null without checking.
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
