/*
 * Holds one record of symbol data as a protobuf-net message: an integer id and ten strings, each
 * identified on the wire by a fixed tag from 1 to 11. Each value lives in one private field, and
 * both its property and its Get/Set pair read and write that field. Strings start empty and the
 * int starts at zero, which match the declared defaults, so a payload that leaves a field out
 * reads back the same as a fresh instance. Tags this class does not declare are kept in an
 * extension object, so a later write can emit them again.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace FenbeNex
{
    /// <summary>
    /// protobuf-net uses the contract name, not the C# class name, when it builds a schema. The
    /// bytes depend only on the tags, so renaming the class does not change the wire format.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dragon_SymbolItem")]
    public class Dragon_SymbolItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each string starts as string.Empty to match its DefaultValue of "". protobuf-net treats
        /// a value equal to its default as unset and skips it when writing, so a message with none
        /// of these tags reads back as these same empty values.
        /// </summary>
        private string _mShorthand = string.Empty;

        private string _mSymbols = string.Empty;

        private string _micon = string.Empty;

        private string _mIconSprite = string.Empty;

        private string _mIconJackpot = string.Empty;
        private string _mDragonWhite = string.Empty;

        private string _mDragonRed = string.Empty;

        private string _mDragonBlack = string.Empty;

        private string _mDragonBlue = string.Empty;

        private string _mDragonYellow = string.Empty;

        /// <summary>
        /// Starts at zero, which equals its declared default, so an id of 0 is never written and
        /// reads back as 0 from the missing tag.
        /// </summary>
        private int _mSymbolID;


        /// <summary>
        /// Tags, not declaration order, decide a field's identity. This property is tag 11 although
        /// it is declared first, and protobuf-net writes fields in tag order. Changing a tag number
        /// stops data written with the old tag from being read into this property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired=false, Name=@"mDragonYellow", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mDragonYellow
        {
            get { return _mDragonYellow; }
            set { _mDragonYellow = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired=false, Name=@"mDragonBlack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mDragonBlack
        {
            get { return _mDragonBlack; }
            set { _mDragonBlack = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"mIconJackpot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mIconJackpot
        {
            get { return _mIconJackpot; }
            set { _mIconJackpot = value; }
        }
        /// <summary>
        /// TwosComplement writes the int as a plain varint. For example, an id of 5 becomes the key
        /// byte 8 (tag 1 shifted left 3, wire type 0) followed by the byte 5. Any negative id takes
        /// ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"mSymbolID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int mSymbolID
        {
            get { return _mSymbolID; }
            set { _mSymbolID = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"mIconSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mIconSprite
        {
            get { return _mIconSprite; }
            set { _mIconSprite = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"mShorthand", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mShorthand
        {
            get { return _mShorthand; }
            set { _mShorthand = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"mSymbols", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mSymbols
        {
            get { return _mSymbols; }
            set { _mSymbols = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"micon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string micon
        {
            get { return _micon; }
            set { _micon = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired=false, Name=@"mDragonWhite", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mDragonWhite
        {
            get { return _mDragonWhite; }
            set { _mDragonWhite = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired=false, Name=@"mDragonBlue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mDragonBlue
        {
            get { return _mDragonBlue; }
            set { _mDragonBlue = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired=false, Name=@"mDragonRed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mDragonRed
        {
            get { return _mDragonRed; }
            set { _mDragonRed = value; }
        }

        /// <summary>
        /// These methods use the same backing fields as the properties, so a value set through
        /// SetSymbolId is what mSymbolID returns and what gets serialized. The setters do not check
        /// for null: a null string is left out when written and comes back as the empty initializer
        /// after a round trip.
        /// </summary>
        public int GetSymbolId() { return _mSymbolID; }
        public void SetSymbolId(int symbolId) { _mSymbolID = symbolId; }

        public string GetShorthand() { return _mShorthand; }
        public void SetShorthand(string shorthand) { _mShorthand = shorthand; }

        public string GetSymbols() { return _mSymbols; }
        public void SetSymbols(string symbols) { _mSymbols = symbols; }

        public string GetIcon() { return _micon; }
        public void SetIcon(string icon) { _micon = icon; }

        public string GetIconSprite() { return _mIconSprite; }
        public void SetIconSprite(string iconSprite) { _mIconSprite = iconSprite; }

        public string GetIconJackpot() { return _mIconJackpot; }
        public void SetIconJackpot(string iconJackpot) { _mIconJackpot = iconJackpot; }

        public string GetDragonWhite() { return _mDragonWhite; }
        public void SetDragonWhite(string dragonWhite) { _mDragonWhite = dragonWhite; }

        public string GetDragonRed() { return _mDragonRed; }
        public void SetDragonRed(string dragonRed) { _mDragonRed = dragonRed; }

        public string GetDragonBlack() { return _mDragonBlack; }
        public void SetDragonBlack(string dragonBlack) { _mDragonBlack = dragonBlack; }

        public string GetDragonBlue() { return _mDragonBlue; }
        public void SetDragonBlue(string dragonBlue) { _mDragonBlue = dragonBlue; }

        public string GetDragonYellow() { return _mDragonYellow; }
        public void SetDragonYellow(string dragonYellow) { _mDragonYellow = dragonYellow; }

        /// <summary>
        /// Stays null until protobuf-net asks for it with createIfMissing set, for example when it
        /// meets a tag outside 1 to 11.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through an
        /// IExtensible reference. Extensible.GetExtensionObject creates the store through the ref
        /// field when asked and otherwise returns the existing one.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
