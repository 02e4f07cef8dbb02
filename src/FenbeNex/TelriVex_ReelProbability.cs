/*
 * Declares a protobuf-net row message and a container that repeats it under wire field 1. The row
 * holds an int reel id, a string, three ints and six floats at wire numbers 1 to 11. Every value
 * sits in one private field, which is shared by the serializer-facing property and a Get/Set
 * method pair. Both classes keep wire fields they do not recognise in an extension object, so a
 * read followed by a write carries them through unchanged.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    [global::System.Serializable, ProtoContract(Name = @"TelriVex_ReelProbabilityItem")]
    public class TelriVex_ReelProbabilityItem : IExtensible
    {
        /// <summary>
        /// Wire field 1, a twos-complement varint: reel id 5 costs one byte, 0 is omitted as the
        /// default, and any negative id costs ten bytes.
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
        /// Initial value matches DefaultValue(""). An empty string is never written, and a read
        /// without field 2 keeps this value. If the two drifted apart, an empty value could come
        /// back as null.
        /// </summary>
        private string _mDES = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = @"mDES", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mDES
        {
            get { return _mDES; }
            set { _mDES = value; }
        }
        public string GetDes() { return _mDES; }
        public void SetDes(string value) { _mDES = value; }
        /// <summary>
        /// The three ints at wire 3 to 5 use twos-complement varints, not zigzag, so small
        /// negatives are costly: 2 encodes in one byte but -2 in ten.
        /// </summary>
        private int _mFakeSymbol0;
        [ProtoMember(3, IsRequired = false, Name = @"mFakeSymbol0", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFakeSymbol0
        {
            get { return _mFakeSymbol0; }
            set { _mFakeSymbol0 = value; }
        }
        public int GetFakeSymbol0() { return _mFakeSymbol0; }
        public void SetFakeSymbol0(int value) { _mFakeSymbol0 = value; }
        private int _mFakeSymbol1;
        [ProtoMember(4, IsRequired = false, Name = @"mFakeSymbol1", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFakeSymbol1
        {
            get { return _mFakeSymbol1; }
            set { _mFakeSymbol1 = value; }
        }
        public int GetFakeSymbol1() { return _mFakeSymbol1; }
        public void SetFakeSymbol1(int value) { _mFakeSymbol1 = value; }
        private int _mFakeSymbol2;
        [ProtoMember(5, IsRequired = false, Name = @"mFakeSymbol2", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mFakeSymbol2
        {
            get { return _mFakeSymbol2; }
            set { _mFakeSymbol2 = value; }
        }
        public int GetFakeSymbol2() { return _mFakeSymbol2; }
        public void SetFakeSymbol2(int value) { _mFakeSymbol2 = value; }
        /// <summary>
        /// Each float from wire 6 on is FixedSize, four bytes after its tag whatever the value; 0f
        /// matches the default and is not written.
        /// </summary>
        private float _mProbability0;
        [ProtoMember(6, IsRequired = false, Name = @"mProbability0", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mProbability0
        {
            get { return _mProbability0; }
            set { _mProbability0 = value; }
        }
        public float GetProbability0() { return _mProbability0; }
        public void SetProbability0(float value) { _mProbability0 = value; }
        private float _mProbability1;
        [ProtoMember(7, IsRequired = false, Name = @"mProbability1", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mProbability1
        {
            get { return _mProbability1; }
            set { _mProbability1 = value; }
        }
        public float GetProbability1() { return _mProbability1; }
        public void SetProbability1(float value) { _mProbability1 = value; }
        private float _mProbability2;
        [ProtoMember(8, IsRequired = false, Name = @"mProbability2", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mProbability2
        {
            get { return _mProbability2; }
            set { _mProbability2 = value; }
        }
        public float GetProbability2() { return _mProbability2; }
        public void SetProbability2(float value) { _mProbability2 = value; }
        /// <summary>
        /// Wire fields 9 and 10 keep the same fixed four-byte layout as the probabilities.
        /// </summary>
        private float _mTwoSameSymbol;
        [ProtoMember(9, IsRequired = false, Name = @"mTwoSameSymbol", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mTwoSameSymbol
        {
            get { return _mTwoSameSymbol; }
            set { _mTwoSameSymbol = value; }
        }
        public float GetTwoSameSymbol() { return _mTwoSameSymbol; }
        public void SetTwoSameSymbol(float value) { _mTwoSameSymbol = value; }
        private float _mThreeSameSymbol;
        [ProtoMember(10, IsRequired = false, Name = @"mThreeSameSymbol", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mThreeSameSymbol
        {
            get { return _mThreeSameSymbol; }
            set { _mThreeSameSymbol = value; }
        }
        public float GetThreeSameSymbol() { return _mThreeSameSymbol; }
        public void SetThreeSameSymbol(float value) { _mThreeSameSymbol = value; }
        /// <summary>
        /// Field 11 is the only member past the 1 to 10 numbering shared with the Dragon row; when
        /// these bytes are read as a Dragon row, this value lands in that row's extension object
        /// instead of a property.
        /// </summary>
        private float _mFourSameSymbol;
        [ProtoMember(11, IsRequired = false, Name = @"mFourSameSymbol", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mFourSameSymbol
        {
            get { return _mFourSameSymbol; }
            set { _mFourSameSymbol = value; }
        }
        public float GetFourSameSymbol() { return _mFourSameSymbol; }
        public void SetFourSameSymbol(float value) { _mFourSameSymbol = value; }
        /// <summary>
        /// Backing store for undeclared wire fields, filled during reads so they are re-emitted on
        /// write; it stays null until protobuf-net asks for it with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Container message; its list is created with the object, so decoding input with no rows
    /// leaves it empty rather than null.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"TelriVex_ReelProbability")]
    public class TelriVex_ReelProbability : IExtensible
    {
        /// <summary>
        /// Get-only and readonly, so protobuf-net adds decoded rows into this same list;
        /// deserializing into an instance that already holds rows appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<TelriVex_ReelProbabilityItem> _mSzDataList = new global::System.Collections.Generic.List<TelriVex_ReelProbabilityItem>();
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<TelriVex_ReelProbabilityItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Hands out the live list, so changes made through it are what the next serialization
        /// writes.
        /// </summary>
        public List<TelriVex_ReelProbabilityItem> GetDataList() { return _mSzDataList; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
