/*
 * Protobuf-net message whose field 1 is a repeated Language_BanderADuQItem list; the list is
 * created with the object and deserialization appends to it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language_BanderADuQ")]
	public class Language_BanderADuQ : IExtensible
	{
		private readonly List<Language_BanderADuQItem> _mSzDataList = new List<Language_BanderADuQItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<Language_BanderADuQItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Returns the live backing list, so edits through it alter what gets serialized.
		/// </summary>
		public List<Language_BanderADuQItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
