/*
 * The item summaries sent under the game-context key "ItemSummaries".
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Items
{
	[ProtoContract]
	[Serializable]
	public class ItemSummariesMessage : ProtobufMessage
	{
	}
}
