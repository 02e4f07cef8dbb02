/*
 * Wraps a repeated list of Sound_SevenPokerItem rows as one protobuf-net message on tag 1. The
 * list is created once and never replaced, so reads append into it and GetDataList hands out that
 * same instance.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sound_SevenPoker")]
    public class Sound_SevenPoker : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An empty list contributes no bytes, and a payload without tag 1 leaves it empty rather
        /// than null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Sound_SevenPokerItem> _mSzDataList = new global::System.Collections.Generic.List<Sound_SevenPokerItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Sound_SevenPokerItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        public global::System.Collections.Generic.List<Sound_SevenPokerItem> GetDataList()
        {
            return _mSzDataList;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
