/*
 * Wraps a repeated list of Sound_FivePokerItem rows as one protobuf-net message on tag 1. Only the
 * getter exists, so deserializing fills the existing list, and GetDataList returns that live
 * instance.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Sound_FivePoker")]
    public class Sound_FivePoker : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The reference is readonly, so protobuf-net adds decoded items to this list.
        /// Deserializing into an instance that already holds items keeps the old ones at the front.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Sound_FivePokerItem> _mSzDataList = new global::System.Collections.Generic.List<Sound_FivePokerItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Sound_FivePokerItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        public global::System.Collections.Generic.List<Sound_FivePokerItem> GetDataList()
        {
            return _mSzDataList;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
