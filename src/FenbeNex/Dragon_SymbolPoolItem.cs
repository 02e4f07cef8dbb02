/*
 * Holds one protobuf-net row that links a reel id and a symbol string to ten integers: five
 * main-reel values on tags 3 to 7 and five free-reel values on tags 8 to 12. Each property shares
 * its private field with a Get/Set pair, so either route changes what is serialized. Every int
 * starts at zero and the string starts empty, equal to their declared defaults, so unset values
 * are not written and missing tags read back as those defaults. Unknown tags are carried in an
 * extension object so they survive a read followed by a rewrite.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace FenbeNex
{
    [Serializable, ProtoContract(Name = @"Dragon_SymbolPoolItem")]
    public class Dragon_SymbolPoolItem : IExtensible
    {
        /// <summary>
        /// Initialised to string.Empty to match DefaultValue(""). An empty symbol is skipped when
        /// writing, and a payload without tag 2 leaves it empty.
        /// </summary>
        private string _mSymbol = string.Empty;

        /// <summary>
        /// The eleven ints start at zero, which equals each DefaultValue(default(int)), so a zero
        /// never reaches the stream. When reading, a stored zero cannot be told apart from an
        /// absent field.
        /// </summary>
        private int _mReelID;
        private int _mMainReel1;
        private int _mMainReel2;
        private int _mMainReel3;
        private int _mMainReel4;
        private int _mMainReel5;
        private int _mFreeReel1;
        private int _mFreeReel2;
        private int _mFreeReel3;
        private int _mFreeReel4;
        private int _mFreeReel5;

        /// <summary>
        /// Declared out of tag order, but protobuf-net orders by tag, so this value still sits
        /// between tags 5 and 7 on the wire. For example, 150 is written as the key byte 48 (tag 6
        /// shifted left 3, wire type 0) followed by the varint bytes 150 and 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mMainReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mMainReel4 {
            get { return _mMainReel4; }
            set { _mMainReel4 = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSymbol", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string mSymbol {
            get { return _mSymbol; }
            set { _mSymbol = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mMainReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mMainReel1 {
            get { return _mMainReel1; }
            set { _mMainReel1 = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mMainReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mMainReel2 {
            get { return _mMainReel2; }
            set { _mMainReel2 = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mMainReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mMainReel3 {
            get { return _mMainReel3; }
            set { _mMainReel3 = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"mFreeReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mFreeReel2 {
            get { return _mFreeReel2; }
            set { _mFreeReel2 = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"mFreeReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mFreeReel1 {
            get { return _mFreeReel1; }
            set { _mFreeReel1 = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"mFreeReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mFreeReel3 {
            get { return _mFreeReel3; }
            set { _mFreeReel3 = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"mFreeReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mFreeReel4 {
            get { return _mFreeReel4; }
            set { _mFreeReel4 = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"mMainReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mMainReel5 {
            get { return _mMainReel5; }
            set { _mMainReel5 = value; }
        }

        /// <summary>
        /// Tag 12 is the highest here. Keys for tags up to 15 fit in one byte (12 shifted left 3
        /// gives 96), so each field added past tag 15 costs an extra key byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"mFreeReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mFreeReel5 {
            get { return _mFreeReel5; }
            set { _mFreeReel5 = value; }
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mReelID {
            get { return _mReelID; }
            set { _mReelID = value; }
        }

        /// <summary>
        /// These accessors use the same fields as the properties. The setters accept any int with
        /// no range check, and a negative value takes ten bytes on the wire under TwosComplement.
        /// </summary>
        public int GetReelId() { return _mReelID; }
        public void SetReelId(int reelId) { _mReelID = reelId; }

        public string GetSymbol() { return _mSymbol; }
        public void SetSymbol(string symbol) { _mSymbol = symbol; }

        public int GetMainReel1() { return _mMainReel1; }
        public void SetMainReel1(int weight) { _mMainReel1 = weight; }

        public int GetMainReel2() { return _mMainReel2; }
        public void SetMainReel2(int weight) { _mMainReel2 = weight; }

        public int GetMainReel3() { return _mMainReel3; }
        public void SetMainReel3(int weight) { _mMainReel3 = weight; }

        public int GetMainReel4() { return _mMainReel4; }
        public void SetMainReel4(int weight) { _mMainReel4 = weight; }

        public int GetMainReel5() { return _mMainReel5; }
        public void SetMainReel5(int weight) { _mMainReel5 = weight; }

        public int GetFreeReel1() { return _mFreeReel1; }
        public void SetFreeReel1(int weight) { _mFreeReel1 = weight; }

        public int GetFreeReel2() { return _mFreeReel2; }
        public void SetFreeReel2(int weight) { _mFreeReel2 = weight; }

        public int GetFreeReel3() { return _mFreeReel3; }
        public void SetFreeReel3(int weight) { _mFreeReel3 = weight; }

        public int GetFreeReel4() { return _mFreeReel4; }
        public void SetFreeReel4(int weight) { _mFreeReel4 = weight; }

        public int GetFreeReel5() { return _mFreeReel5; }
        public void SetFreeReel5(int weight) { _mFreeReel5 = weight; }

        /// <summary>
        /// Null until protobuf-net meets a tag outside 1 to 12 or asks with createIfMissing true.
        /// After that it keeps those bytes, so a rewrite includes them.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Reachable only through an IExtensible reference. Extensible.GetExtensionObject creates
        /// the store through the ref field when asked and returns the existing one otherwise.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
