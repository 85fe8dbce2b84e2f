/*
 * Protobuf dictionary type that the asset location tables are deserialized into, keyed by asset
 * key.
 */
using System;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	[ProtoContractTemplate]
	public class AssetMetaInfoDictionaryMessage : ProtobufDictionary<string, AssetMetaInfoMessage>
	{
		public AssetMetaInfoDictionaryMessage(
			) : base()
		{
		}
	}
}
