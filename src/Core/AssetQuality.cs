/*
 * The asset quality tier of a device, sent by the server as AppConstants' deviceTier. The tiers
 * are the server's integers, passed through as they come.
 */
using ProtoBuf;

namespace Belsavel.Core
{
	[ProtoContract(EnumPassthru = true)]
	public enum AssetQuality
	{
	}
}
