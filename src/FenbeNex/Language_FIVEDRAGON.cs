/*
 * Defines a protobuf-net message whose only field, tag 1, is a repeated list of
 * Language_FIVEDRAGONItem. Decoding appends into the existing list because the list has no setter,
 * and GetDataList returns that same list.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace FenbeNex
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Language_FIVEDRAGON")]
	public class Language_FIVEDRAGON : IExtensible
	{
		private readonly global::System.Collections.Generic.List<Language_FIVEDRAGONItem> _mSzDataList = new global::System.Collections.Generic.List<Language_FIVEDRAGONItem>();

		/// <summary>
		/// Created on demand by the extension call below to keep tags this class doesn't declare.
		/// </summary>
		private IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_FIVEDRAGONItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		public List<Language_FIVEDRAGONItem> GetDataList()
		{
			return _mSzDataList;
		}

	}
}
