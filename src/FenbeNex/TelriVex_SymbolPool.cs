/*
 * Defines a protobuf-net row that pairs an int reel id and a string with ten ints, plus a
 * container that repeats the row as wire field 1. The ten ints form two blocks of five named
 * MainReel and FreeReel, numbered in declaration order from 3 to 12. Each value lives in one
 * backing field read by both the attributed property and its Get/Set pair. Both classes keep
 * unrecognised wire fields in an extension object so they survive a read followed by a write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    [global::System.Serializable, ProtoContract(Name = @"TelriVex_SymbolPoolItem")]
    public class TelriVex_SymbolPoolItem : IExtensible
    {
        /// <summary>
        /// Wire field 1, encoded as a twos-complement varint; a value of 0 equals the default and
        /// is left out of the output.
        /// </summary>
        private int _mReelID;
        [ProtoMember(1, IsRequired = false, Name = @"mReelID", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mReelID
        {
            get { return _mReelID; }
            set { _mReelID = value; }
        }
        public int GetReelId() { return _mReelID; }
        public void SetReelId(int value) { _mReelID = value; }
        /// <summary>
        /// Initial value equals DefaultValue(""), so an empty symbol is skipped on write and
        /// restored as empty, not null, when field 2 is absent.
        /// </summary>
        private string _mSymbol = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = @"mSymbol", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mSymbol
        {
            get { return _mSymbol; }
            set { _mSymbol = value; }
        }
        public string GetSymbol() { return _mSymbol; }
        public void SetSymbol(string value) { _mSymbol = value; }
        /// <summary>
        /// Wire numbers follow member order, so MainReel n is wire n+2: MainReel1 is 3 and
        /// MainReel5 is 7. Each is a varint omitted when zero.
        /// </summary>
        private int _mMainReel1;
        [ProtoMember(3, IsRequired = false, Name = @"mMainReel1", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mMainReel1
        {
            get { return _mMainReel1; }
            set { _mMainReel1 = value; }
        }
        public int GetMainReel1() { return _mMainReel1; }
        public void SetMainReel1(int value) { _mMainReel1 = value; }
        private int _mMainReel2;
        [ProtoMember(4, IsRequired = false, Name = @"mMainReel2", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mMainReel2
        {
            get { return _mMainReel2; }
            set { _mMainReel2 = value; }
        }
        public int GetMainReel2() { return _mMainReel2; }
        public void SetMainReel2(int value) { _mMainReel2 = value; }
        private int _mMainReel3;
        [ProtoMember(5, IsRequired = false, Name = @"mMainReel3", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mMainReel3
        {
            get { return _mMainReel3; }
            set { _mMainReel3 = value; }
        }
        public int GetMainReel3() { return _mMainReel3; }
        public void SetMainReel3(int value) { _mMainReel3 = value; }
        private int _mMainReel4;
        [ProtoMember(6, IsRequired = false, Name = @"mMainReel4", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mMainReel4
        {
            get { return _mMainReel4; }
            set { _mMainReel4 = value; }
        }
        public int GetMainReel4() { return _mMainReel4; }
        public void SetMainReel4(int value) { _mMainReel4 = value; }
        private int _mMainReel5;
        [ProtoMember(7, IsRequired = false, Name = @"mMainReel5", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mMainReel5
        {
            get { return _mMainReel5; }
            set { _mMainReel5 = value; }
        }
        public int GetMainReel5() { return _mMainReel5; }
        public void SetMainReel5(int value) { _mMainReel5 = value; }
        /// <summary>
        /// The FreeReel block continues the numbering, so FreeReel n is wire n+7; for example,
        /// FreeReel3 is wire 10.
        /// </summary>
        private int _mFreeReel1;
        [ProtoMember(8, IsRequired = false, Name = @"mFreeReel1", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFreeReel1
        {
            get { return _mFreeReel1; }
            set { _mFreeReel1 = value; }
        }
        public int GetFreeReel1() { return _mFreeReel1; }
        public void SetFreeReel1(int value) { _mFreeReel1 = value; }
        private int _mFreeReel2;
        [ProtoMember(9, IsRequired = false, Name = @"mFreeReel2", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFreeReel2
        {
            get { return _mFreeReel2; }
            set { _mFreeReel2 = value; }
        }
        public int GetFreeReel2() { return _mFreeReel2; }
        public void SetFreeReel2(int value) { _mFreeReel2 = value; }
        private int _mFreeReel3;
        [ProtoMember(10, IsRequired = false, Name = @"mFreeReel3", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFreeReel3
        {
            get { return _mFreeReel3; }
            set { _mFreeReel3 = value; }
        }
        public int GetFreeReel3() { return _mFreeReel3; }
        public void SetFreeReel3(int value) { _mFreeReel3 = value; }
        private int _mFreeReel4;
        [ProtoMember(11, IsRequired = false, Name = @"mFreeReel4", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFreeReel4
        {
            get { return _mFreeReel4; }
            set { _mFreeReel4 = value; }
        }
        public int GetFreeReel4() { return _mFreeReel4; }
        public void SetFreeReel4(int value) { _mFreeReel4 = value; }
        /// <summary>
        /// Wire 12 is the highest number here. Protobuf tags for numbers 1 to 15 fit in one byte,
        /// so a field numbered 16 or more would need a two-byte tag.
        /// </summary>
        private int _mFreeReel5;
        [ProtoMember(12, IsRequired = false, Name = @"mFreeReel5", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFreeReel5
        {
            get { return _mFreeReel5; }
            set { _mFreeReel5 = value; }
        }
        public int GetFreeReel5() { return _mFreeReel5; }
        public void SetFreeReel5(int value) { _mFreeReel5 = value; }
        /// <summary>
        /// Holds wire fields with numbers this row does not declare, so they are written back
        /// rather than lost; it is created only when protobuf-net calls with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Container message whose field 1 repeats the pool rows; no rows in the input gives an empty
    /// list, not null.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"TelriVex_SymbolPool")]
    public class TelriVex_SymbolPool : IExtensible
    {
        /// <summary>
        /// The serializer adds decoded rows into this existing readonly list, so merging into a
        /// filled instance appends instead of replacing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<TelriVex_SymbolPoolItem> _mSzDataList = new global::System.Collections.Generic.List<TelriVex_SymbolPoolItem>();
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<TelriVex_SymbolPoolItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Returns the same live list as mSzDataList, so edits through either show up in the next
        /// serialization.
        /// </summary>
        public List<TelriVex_SymbolPoolItem> GetItemList() { return _mSzDataList; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
