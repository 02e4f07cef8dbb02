/*
 * Protobuf-net message holding a repeated ChatEmojItem list as field 1; the list exists from
 * construction and is filled in place when data is read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "ChatEmoj")]
	public class ChatEmoj : IExtensible
	{
		private readonly List<ChatEmojItem> _mSzDataList = new List<ChatEmojItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<ChatEmojItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Returns the same list the serializer reads, so changes made through it are written out.
		/// </summary>
		public List<ChatEmojItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
