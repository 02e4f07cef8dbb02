/*
 * Wraps a repeated list of Sound_FiveDragonItem rows as one protobuf-net message on tag 1. The
 * list instance is fixed, so deserializing appends into it, and GetDataList hands out that same
 * list rather than a copy.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sound_FiveDragon")]
    public class Sound_FiveDragon : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An empty list writes nothing for tag 1, and reading a payload without tag 1 leaves the
        /// list empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Sound_FiveDragonItem> _mSzDataList = new global::System.Collections.Generic.List<Sound_FiveDragonItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Sound_FiveDragonItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        public global::System.Collections.Generic.List<Sound_FiveDragonItem> GetDataList()
        {
            return _mSzDataList;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
