/*
 * Protobuf-net message whose only content is field 1, a repeated list of ChadraviVelItem; the list
 * is created once with the object and deserialization adds entries to that same instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[Serializable]
	[ProtoContract(Name = "ChadraviVel")]
	public class ChadraviVel : IExtensible
	{
		private readonly List<ChadraviVelItem> _mSzDataList = new List<ChadraviVelItem>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
		public List<ChadraviVelItem> mSzDataList => _mSzDataList;

		/// <summary>
		/// Hands out the live backing list, not a copy, so adding or removing items here changes
		/// what the next serialization writes.
		/// </summary>
		public List<ChadraviVelItem> GetRawDataList()
		{
			return _mSzDataList;
		}
		IExtension IExtensible.GetExtensionObject(bool a)
		{
			return Extensible.GetExtensionObject(ref extensionObject, a);
		}
	}
}
