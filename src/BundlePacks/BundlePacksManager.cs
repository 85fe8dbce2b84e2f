/*
 * The bundle packs on sale. Initialize runs once at start, after assets and the social platform.
 */
using Belsavel.Core;

namespace Belsavel.BundlePacks
{
	public class BundlePacksManager : Singleton<BundlePacksManager>
	{
		public bool Initialized { get; private set; }

		public void Initialize()
		{
			Initialized = true;
		}
	}
}
