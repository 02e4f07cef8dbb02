/*
 * Protobuf-net message laid out like Language_BanderADuQItem: int id in field 1, then enValue,
 * thValue and inValue in fields 2 to 4, a different numbering from LanguageItem's fields 3, 5 and
 * 6 for those names. The properties and GetRaw/SetRaw methods share each backing field, and values
 * equal to their defaults are not written.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language_BanderDaDuItem")]
	public class Language_BanderDaDuItem : IExtensible
	{
		private int _mID;

		/// <summary>
		/// Empty initial values make missing string fields read as "" instead of null.
		/// </summary>
		private string _enValue = string.Empty;

		private string _thValue = string.Empty;

		private string _inValue = string.Empty;

		private IExtension extensionObject;

		/// <summary>
		/// TwosComplement uses a plain varint; an id of 0 is the default and is not written.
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

		[ProtoMember(2, IsRequired = false, Name = "enValue", DataFormat = DataFormat.Default)]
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

		[ProtoMember(3, IsRequired = false, Name = "thValue", DataFormat = DataFormat.Default)]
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

		[ProtoMember(4, IsRequired = false, Name = "inValue", DataFormat = DataFormat.Default)]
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

		public string GetRawEnValue()
		{
			return _enValue;
		}

		public void SetRawEnValue(string value)
		{
			_enValue = value;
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
		/// Stores unknown fields for re-serialization; created only when the argument is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
