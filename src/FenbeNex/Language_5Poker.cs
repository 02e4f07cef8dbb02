/*
 * Protobuf-net message whose field 1 is a repeated list of Language_5PokerItem; the list exists
 * from construction and incoming items are added to it in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "Language_5Poker")]
	public class Language_5Poker : IExtensible
	{
		private readonly List<Language_5PokerItem> _mSzDataList = new List<Language_5PokerItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<Language_5PokerItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Returns the serializer's own list, so items added or removed here change the output.
		/// </summary>
		public List<Language_5PokerItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
