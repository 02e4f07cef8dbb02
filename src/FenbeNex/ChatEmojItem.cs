/*
 * Protobuf-net message with id, game id and sound id as optional ints (fields 1, 2, 4) and an
 * emoji name string (field 3). The properties and the GetRaw/SetRaw methods share one backing
 * field per member.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "ChatEmojItem")]
	public class ChatEmojItem : IExtensible
	{
		private int _mID;

		private int _mGameID;

		/// <summary>
		/// Starts as empty to match the declared default, so a message without field 3 reads back
		/// as an empty string rather than null.
		/// </summary>
		private string _mEmojName = string.Empty;

		private int _mSoundID;

		private IExtension extensionObject;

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

		/// <summary>
		/// Written as a length-prefixed string; an empty name equals the default and is not sent at
		/// all.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "mEmojName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string mEmojName
		{
			get
			{
				return _mEmojName;
			}
			set
			{
				_mEmojName = value;
			}
		}

		/// <summary>
		/// Default 0 is never written, so a sound id of 0 and a missing field 4 read back alike.
		/// </summary>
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

		public string GetRawEmojName()
		{
			return _mEmojName;
		}

		public void SetRawEmojName(string value)
		{
			_mEmojName = value;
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
		/// Keeps unknown fields from incoming data for re-serialization; the store is allocated
		/// only when the argument is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
