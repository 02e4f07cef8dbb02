/*
 * Declares two protobuf-net container messages, each wrapping one repeated field on tag 1: one
 * holds Dragon_SymbolPoolItem rows and the other holds Dragon_SymbolItem rows. Each list is
 * created once and its reference cannot be replaced, so deserializing appends items into it.
 * Callers change the contents only through the list itself.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace FenbeNex
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dragon_SymbolPool")]
    public class Dragon_SymbolPool : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// With no setter, protobuf-net fills this same instance. Reading into an object that
        /// already has items adds to them instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Dragon_SymbolPoolItem> _mSzDataList = new global::System.Collections.Generic.List<Dragon_SymbolPoolItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Dragon_SymbolPoolItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so the caller's edits show up in the next
        /// serialization.
        /// </summary>
        public global::System.Collections.Generic.List<Dragon_SymbolPoolItem> GetDataList()
        {
            return _mSzDataList;
        }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dragon_Symbol")]
    public class Dragon_Symbol : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<Dragon_SymbolItem> _mSzDataList = new global::System.Collections.Generic.List<Dragon_SymbolItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Dragon_SymbolItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        public global::System.Collections.Generic.List<Dragon_SymbolItem> GetDataList()
        {
            return _mSzDataList;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
