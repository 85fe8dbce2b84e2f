/*
 * Game time: Now is the current Unix time in seconds.
 */
using System;

namespace Belsavel.Core
{
	public static class TimeUtils
	{
		public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }
	}
}
