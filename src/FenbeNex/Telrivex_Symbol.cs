/*
 * Defines a protobuf-net row with an int id and four strings, and a container that repeats it as
 * wire field 1. Each value is shared between the serializer-facing property and a Get/Set pair
 * over one backing field. Both classes keep unrecognised wire fields in an extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    [global::System.Serializable, ProtoContract(Name = @"Telrivex_SymbolItem")]
    public class Telrivex_SymbolItem : IExtensible
    {
        /// <summary>
        /// Wire field 1, a twos-complement varint; 0 is the default and is not written.
        /// </summary>
        private int _mSymbolID;
        [ProtoMember(1, IsRequired = false, Name = @"mSymbolID", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mSymbolID
        {
            get { return _mSymbolID; }
            set { _mSymbolID = value; }
        }
        public int GetSymbolId() { return _mSymbolID; }
        public void SetSymbolId(int value) { _mSymbolID = value; }
        private string _mShorthand = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = @"mShorthand", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mShorthand
        {
            get { return _mShorthand; }
            set { _mShorthand = value; }
        }
        public string GetShorthand() { return _mShorthand; }
        public void SetShorthand(string value) { _mShorthand = value; }
        /// <summary>
        /// Each string at wire 2 to 5 starts as empty to match DefaultValue(""), so empty values
        /// are omitted on write and come back empty, not null.
        /// </summary>
        private string _mSymbols = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"mSymbols", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSymbols
        {
            get { return _mSymbols; }
            set { _mSymbols = value; }
        }
        public string GetSymbols() { return _mSymbols; }
        public void SetSymbols(string value) { _mSymbols = value; }
        /// <summary>
        /// The binary format keys on number 4, not on the lower-case name micon, so renaming
        /// changes only schema text, while changing the number would break existing data.
        /// </summary>
        private string _micon = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = @"micon", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string micon
        {
            get { return _micon; }
            set { _micon = value; }
        }
        public string GetIcon() { return _micon; }
        public void SetIcon(string value) { _micon = value; }
        private string _mIconSprite = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = @"mIconSprite", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mIconSprite
        {
            get { return _mIconSprite; }
            set { _mIconSprite = value; }
        }
        public string GetIconSprite() { return _mIconSprite; }
        public void SetIconSprite(string value) { _mIconSprite = value; }
        /// <summary>
        /// Unknown wire fields read into this row are kept here and written back out; it is created
        /// only on request with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, ProtoContract(Name = @"Telrivex_Symbol")]
    public class Telrivex_Symbol : IExtensible
    {
        /// <summary>
        /// Readonly list that protobuf-net fills by adding rows, so deserializing into a filled
        /// instance appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Telrivex_SymbolItem> _mSzDataList = new global::System.Collections.Generic.List<Telrivex_SymbolItem>();
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Telrivex_SymbolItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        public List<Telrivex_SymbolItem> GetItemList() { return _mSzDataList; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
