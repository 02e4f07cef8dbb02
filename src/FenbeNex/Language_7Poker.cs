/*
 * Protobuf-net message carrying a repeated Language_7PokerItem list in field 1; the list is built
 * with the object and filled in place on deserialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language_7Poker")]
	public class Language_7Poker : IExtensible
	{
		private readonly List<Language_7PokerItem> _mSzDataList = new List<Language_7PokerItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<Language_7PokerItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Returns the list itself rather than a copy, so changes through it reach the serialized
		/// form.
		/// </summary>
		public List<Language_7PokerItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
