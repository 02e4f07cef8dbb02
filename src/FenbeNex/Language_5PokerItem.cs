/*
 * Protobuf-net message with the same shape as LanguageItem: int id in field 1, then cnValue,
 * enValue, viValue, thValue and inValue in fields 2 to 6. The property and GetRaw/SetRaw accessors
 * share each backing field. Fields matching their defaults (0 or empty) are not written, and
 * absent ones keep those defaults after reading, so a zero id and an empty string look the same as
 * missing ones.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language_5PokerItem")]
	public class Language_5PokerItem : IExtensible
	{
		private int _mID;

		/// <summary>
		/// All five strings start empty so absent fields read back as "" instead of null.
		/// </summary>
		private string _cnValue = string.Empty;

		private string _enValue = string.Empty;

		private string _viValue = string.Empty;

		private string _thValue = string.Empty;

		private string _inValue = string.Empty;

		private IExtension extensionObject;

		/// <summary>
		/// TwosComplement encodes the id as a plain varint; small positive ids take one or two
		/// bytes, while negatives take ten.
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

		/// <summary>
		/// Length-prefixed string field; an empty value is skipped on write because it equals the
		/// default.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "cnValue", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string cnValue
		{
			get
			{
				return _cnValue;
			}
			set
			{
				_cnValue = value;
			}
		}

		[ProtoMember(3, IsRequired = false, Name = "enValue", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string enValue
		{
			get
			{
				return _enValue;
			}
			set
			{
				_enValue = value;
			}
		}

		[ProtoMember(4, IsRequired = false, Name = "viValue", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string viValue
		{
			get
			{
				return _viValue;
			}
			set
			{
				_viValue = value;
			}
		}

		[ProtoMember(5, IsRequired = false, Name = "thValue", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string thValue
		{
			get
			{
				return _thValue;
			}
			set
			{
				_thValue = value;
			}
		}

		[ProtoMember(6, IsRequired = false, Name = "inValue", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string inValue
		{
			get
			{
				return _inValue;
			}
			set
			{
				_inValue = value;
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

		public string GetRawCnValue()
		{
			return _cnValue;
		}

		public void SetRawCnValue(string value)
		{
			_cnValue = value;
		}

		public string GetRawEnValue()
		{
			return _enValue;
		}

		public void SetRawEnValue(string value)
		{
			_enValue = value;
		}

		public string GetRawViValue()
		{
			return _viValue;
		}

		public void SetRawViValue(string value)
		{
			_viValue = value;
		}

		public string GetRawThValue()
		{
			return _thValue;
		}

		public void SetRawThValue(string value)
		{
			_thValue = value;
		}

		public string GetRawInValue()
		{
			return _inValue;
		}

		public void SetRawInValue(string value)
		{
			_inValue = value;
		}
		/// <summary>
		/// Retains unknown fields from parsed data so they survive re-serialization; the store is
		/// created only on a true argument.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
