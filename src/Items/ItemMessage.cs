/*
 * An item of the game's catalogue.
 */
using System;
using ProtoBuf;

namespace Belsavel.Items
{
	[ProtoContract]
	[Serializable]
	public class ItemMessage
	{
	}
}
