/*
 * Protobuf-net message carrying a repeated LanguageItem list as field 1; the list is allocated
 * with the object and deserialization appends to it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language")]
	public class Language : IExtensible
    {
		private readonly List<LanguageItem> _mSzDataList = new List<LanguageItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<LanguageItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Returns the live list rather than a copy; edits through it show up in the next
		/// serialization.
		/// </summary>
		public List<LanguageItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
