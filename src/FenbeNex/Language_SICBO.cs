/*
 * Declares the SICBO language table for protobuf-net: an entry message with an id and five
 * strings, and a wrapper whose single repeated field collects entries. Decoding appends each entry
 * to the wrapper's existing list, which GetDataList exposes directly. Every property is backed by
 * the same field its Get/Set method uses, so the two ways of access stay in step.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace FenbeNex
{
	/// <summary>
	/// Six-field entry with the same tag order as the PRISALIX and SDDELUXE items.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_SICBOItem")]
	public class Language_SICBOItem : IExtensible
	{
		/// <summary>
		/// Written as a varint under key 0x08 only when nonzero. For example, 42 becomes the two
		/// bytes 0x08 0x2A.
		/// </summary>
		private int _mID;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}

		/// <summary>
		/// The tag 2 key byte is 0x12. An empty value equals the declared default and is skipped on
		/// write.
		/// </summary>
		private string _cnValue = string.Empty;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]

		public string cnValue
		{
			get { return _cnValue; }
			set { _cnValue = value; }
		}

		private string _enValue = string.Empty;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]

		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}

		private string _viValue = string.Empty;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]

		public string viValue
		{
			get { return _viValue; }
			set { _viValue = value; }
		}

		private string _thValue = string.Empty;

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]

		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}

		private string _inValue = string.Empty;

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]

		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}

		/// <summary>
		/// Holds unrecognized tags read from a stream so they are written back unchanged. Null
		/// until first requested.
		/// </summary>
		private IExtension extensionObject;

		public void SetViValue(string value)
		{
			_viValue = value;
		}

		public void SetInValue(string value)
		{
			_inValue = value;
		}

		public string GetViValue()
		{
			return _viValue;
		}

		public void SetCnValue(string value)
		{
			_cnValue = value;
		}

		public int GetMId()
		{
			return _mID;
		}

		public void SetMId(int value)
		{
			_mID = value;
		}

		public void SetEnValue(string value)
		{
			_enValue = value;
		}

		public void SetThValue(string value)
		{
			_thValue = value;
		}

		public string GetThValue()
		{
			return _thValue;
		}

		/// <summary>
		/// Explicit IExtensible member. The ref argument lets the helper assign the field the first
		/// time storage is created.
		/// </summary>
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public string GetInValue()
		{
			return _inValue;
		}

		public string GetCnValue()
		{
			return _cnValue;
		}

		public string GetEnValue()
		{
			return _enValue;
		}
	}


	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_SICBO")]
	public class Language_SICBO : IExtensible
	{
		/// <summary>
		/// Readonly and exposed without a setter. Deserializing into an instance that already has
		/// entries keeps them and adds the new ones after.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Language_SICBOItem> _mSzDataList = new global::System.Collections.Generic.List<Language_SICBOItem>();

		[global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_SICBOItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		/// <summary>
		/// Separate from the entries' own stores; it keeps only unknown tags at the wrapper level.
		/// </summary>
		private IExtension extensionObject;

		public List<Language_SICBOItem> GetDataList()
		{
			return _mSzDataList;
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
