/*
 * Protobuf-net message with four optional int fields, numbered 1 to 4. Each property and its
 * GetRaw/SetRaw pair read and write the same backing field, so either path changes the serialized
 * value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "ChadraviVelItem")]
	public class ChadraviVelItem : IExtensible
	{
		private int _mID;

		private int _mGameID;

		private int _mLocID;

		private int _mSoundID;

		private IExtension extensionObject;

		/// <summary>
		/// Default 0 means protobuf-net leaves the field out when it is 0, and an absent field
		/// leaves the value at 0. TwosComplement writes a plain varint, so a value such as -1 costs
		/// ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "mID", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int mID
		{
			get
			{
				return _mID;
			}
			set
			{
				_mID = value;
			}
		}

		[ProtoMember(2, IsRequired = false, Name = "mGameID", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int mGameID
		{
			get
			{
				return _mGameID;
			}
			set
			{
				_mGameID = value;
			}
		}

		[ProtoMember(3, IsRequired = false, Name = "mLocID", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int mLocID
		{
			get
			{
				return _mLocID;
			}
			set
			{
				_mLocID = value;
			}
		}

		[ProtoMember(4, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int mSoundID
		{
			get
			{
				return _mSoundID;
			}
			set
			{
				_mSoundID = value;
			}
		}

		public int GetRawId()
		{
			return _mID;
		}

		public void SetRawId(int value)
		{
			_mID = value;
		}

		public int GetRawGameId()
		{
			return _mGameID;
		}

		public void SetRawGameId(int value)
		{
			_mGameID = value;
		}

		public int GetRawLocId()
		{
			return _mLocID;
		}

		public void SetRawLocId(int value)
		{
			_mLocID = value;
		}

		public int GetRawSoundId()
		{
			return _mSoundID;
		}

		public void SetRawSoundId(int value)
		{
			_mSoundID = value;
		}
		/// <summary>
		/// Holds fields with numbers this type does not declare, so they survive a read and write
		/// round trip; the store is created only when the argument is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
