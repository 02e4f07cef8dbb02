/*
 * Protobuf-net message holding a repeated Language_BanderDaDuItem list as field 1; the list is
 * built once and filled in place during deserialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language_BanderDaDu")]
	public class Language_BanderDaDu : IExtensible
	{
		private readonly List<Language_BanderDaDuItem> _mSzDataList = new List<Language_BanderDaDuItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<Language_BanderDaDuItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Returns the same list the serializer uses, so changes made through it are written.
		/// </summary>
		public List<Language_BanderDaDuItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
