/*
 * Represents an asset load while its bundle is still downloading. Until AssetManager sets
 * DelayedLoadRequest, it reports unfinished, zero progress, no error and a null asset; after that
 * it forwards every query to the inner request. Cancelling overrides everything, making it
 * finished with a fixed error and a null asset.
 */
using System;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Delayed asset load request.
	/// A delayed load request to support AssetManager re-ordering of asset request.
	/// Will first load all the downloaded assets from other AssetBundles in AssetManager and then download assets from other AssetBundles.
	/// </summary>
	public class DelayedAssetLoadRequest : AssetLoadRequest
	{
		const string kCancelError = "Error: Canceled before delayed load request started";

		bool _canceled;
		string _assetPath;
		public string AssetPath { get { return _assetPath; } }
		public AssetLoadRequest DelayedLoadRequest { get; set; }

		public DelayedAssetLoadRequest(string assetPath)
		{
			_assetPath = assetPath;
		}

		public override string Error
		{
			get
			{
				if (_canceled)
				{
					return kCancelError;
				}
				if (DelayedLoadRequest != null)
				{
					return DelayedLoadRequest.Error;
				}
				return null;
			}
		}

		public override bool IsFinished
		{
			get
			{
				return _canceled || (DelayedLoadRequest != null && DelayedLoadRequest.IsFinished);
			}
		}

		public override float Progress
		{
			get
			{
				if (_canceled || DelayedLoadRequest == null)
				{
					return 0.0f;
				}
				return DelayedLoadRequest.Progress;
			}
		}

		public override T Asset<T>()
		{
			if (_canceled || DelayedLoadRequest == null)
			{
				return null;
			}
			return DelayedLoadRequest.Asset<T>();
		}

		/// <summary>
		/// Called by AssetManager when the bundle or one of its dependencies ended without a
		/// loader.
		/// </summary>
		public void CancelRequest()
		{
			_canceled = true;
		}
	}
}
