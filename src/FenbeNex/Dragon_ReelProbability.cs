/*
 * Defines two protobuf-net messages: a row with an int reel id, a string, three ints and five
 * floats, and a container whose only wire field, number 1, repeats that row. The serializer reads
 * and writes each row value through its attributed property. The matching Get/Set pair touches the
 * same private backing field, so both paths always agree. Both classes keep any wire field they do
 * not declare in a lazily created extension object, so that data is written out again on the next
 * serialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One Dragon reel-probability row. Its wire numbers 1 to 10 match the TelriVex row, but there
    /// is no field 11 for four matching symbols.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Dragon_ReelProbabilityItem")]
    public class Dragon_ReelProbabilityItem : IExtensible
    {
        /// <summary>
        /// Backing field for wire field 1, a plain varint: 0 equals the default and is not written,
        /// 1 to 127 take one byte, and a negative id such as -1 takes ten bytes.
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
        /// Starts as the empty string to match DefaultValue(""): an empty value is skipped on
        /// write, and a read that lacks field 2 leaves this initial value, so the two must stay
        /// equal for an empty string to come back as empty rather than null.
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
        /// Wire fields 3 to 5 share the reel id's varint encoding, and each is left out when it is
        /// zero.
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
        /// FixedSize writes every non-default float as exactly four bytes after its tag, so 0.5f
        /// and 123.25f cost the same; 0f equals the default and is omitted.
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
        /// Wire fields 9 and 10 use the same four-byte float encoding as the three probabilities
        /// before them.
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
        /// Stores fields this row does not declare, such as a field 11 present in a longer row with
        /// the same numbering, so they are written back out rather than dropped; protobuf-net
        /// creates it only when called with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Container for the rows; the list exists from construction, so input with no rows yields an
    /// empty list, never null.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Dragon_ReelProbability")]
    public class Dragon_ReelProbability : IExtensible
    {
        /// <summary>
        /// Readonly and get-only, so protobuf-net fills this existing list by adding decoded rows;
        /// merging into an instance that already has rows appends after them instead of replacing
        /// them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Dragon_ReelProbabilityItem> _mSzDataList = new global::System.Collections.Generic.List<Dragon_ReelProbabilityItem>();
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Dragon_ReelProbabilityItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Returns the live list, not a copy, so adding or removing rows here changes what is
        /// serialized next.
        /// </summary>
        public List<Dragon_ReelProbabilityItem> GetDataList() { return _mSzDataList; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
