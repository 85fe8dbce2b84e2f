/*
 * Resolves asset keys to asset bundles and serves load requests for them. Initialization builds an
 * AssetManifest from a bundle dependency manifest plus a server and a client location table. It
 * does this either synchronously from Resources, or by a coroutine that downloads the server
 * parts, deserializes them on a worker thread and hands the result back through
 * ThreadEventProcessor. A load either goes straight to a loader in _assetLoaders whose
 * dependencies are also there, or waits in _downloadingAssetLoaders while LoadAssetBundle fetches
 * what is missing; each waiting request is then bound or cancelled. A repeating timer lets loaders
 * unload themselves, and a new system data version triggers initialization again.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
	public class AssetManager : Singleton<AssetManager>, Belsavel.Core.Initialization.IInitializable
	{
		public delegate void AssetLoadCallback(AssetLoadRequest request);

		/// <summary>
		/// Loader names that IsLoaderFinishedDownloading reports as finished without asking
		/// DownloadManager.
		/// </summary>
		private static readonly HashSet<string> kReservedPaths = new HashSet<string>() { kResourceLoader, kStreamingData, kPersistentData };

		/// <summary>
		/// PlayerPrefs key set to 1 once the downloaded manifests have been applied.
		/// </summary>
		public const string kHasCachedManifestsKey = "assetManager.hasCachedManifests";
		/// <summary>
		/// Starts with an empty handler so raising it with no subscribers cannot hit a null
		/// delegate.
		/// </summary>
		public static event Action OnServerManifestLoaded = () => {};

		private const string kResourceBundleProtobuf = "Manifest/resourceManifest_pb";

		private const string kAssetMetaInfoBundleProtobufName = "assetBundleManifest_pb";
		private const string kAssetMetaInfoProtobufFileName = "assetBundleManifest_pb.bytes";
		private const string kResourceLoader = "Resources";
		private const string kStreamingData = "StreamingData";
		private const string kPersistentData = "PersistentData";

		/// <summary>
		/// Seconds a second InternalInitialize waits for a running one before it gives up.
		/// </summary>
		private const float kWaitForInitializationTimout = 10.0f;

		public float assetCacheUnloadTime = 10.0f;
		public float assetGCInterval = 10.0f;
		public bool shouldPreloadDownloadedAssetBundles = true;

		private string kBundleManifestName = "androidBootstrapDependencyManifest";
		private string kServerManifestPath = "Manifest/androidAssetBundleManifest";

		private AssetManifest _manifest;
		private Dictionary<string, IAssetLoader> _assetLoaders;
		/// <summary>
		/// Requests waiting per bundle name. A key being present also means a LoadAssetBundle
		/// coroutine is running for that bundle, so later requests join its list instead of
		/// starting another.
		/// </summary>
		private Dictionary<string, IList<DelayedAssetLoadRequest>> _downloadingAssetLoaders;

		/// <summary>
		/// Hash of the SDV string at the last Initialize; it is also sent with the manifest
		/// downloads.
		/// </summary>
		private int _sdvHash;
		/// <summary>
		/// Set while InternalInitialize runs. It is cleared when the queued action applies the
		/// manifest, or when the run stops on a dependency manifest failure.
		/// </summary>
		private bool _isInitializing;

		public bool breakOnManifestLoadFail;
		public bool initializeOnStart;

		private bool _hasLoadedServerManifest;
		/// <summary>
		/// True as soon as either initialization path sets _manifest, so bootstrap data alone is
		/// enough to serve loads.
		/// </summary>
		public bool IsInitialized { get { return _manifest != null; } }
		public bool HasLoadedServerManifest { get { return _hasLoadedServerManifest; } }
		public bool InitializedFailed { get { return false; } }
		string _initializeErrorMessage;
		public string InitializeErrorMessage { get { return _initializeErrorMessage; } }

		private string DependencyManifestUrl { get { return Path.Combine(AppConfig.Instance.ContentVersion, DeviceUtils.Instance.OSName); }}
		private string LocationManifestUrl { get { return Path.Combine(AppConfig.Instance.ContentVersion, kAssetMetaInfoBundleProtobufName); }}

		private void Awake()
		{
			_initializeErrorMessage = string.Empty;
			_assetLoaders = new Dictionary<string, IAssetLoader>();
			_downloadingAssetLoaders = new Dictionary<string, IList<DelayedAssetLoadRequest>>();
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}

		private void Start()
		{
			if(initializeOnStart)
			{
				Initialize();
			}
		}

		protected override void OnDestroy()
		{
			UnloadAllAssetBundles();
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			base.OnDestroy();
		}

		/// <summary>
		/// Reinitializes only when the update carries SystemDataVersion, the SDV string is
		/// non-empty and its hash differs from _sdvHash. An SDV that arrives again with the same
		/// text changes nothing.
		/// </summary>
		private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if(!updatedKeys.ContainsKey("SystemDataVersion"))
			{
				return;
			}

			string sdvData = GameContextModel<string, SystemDataVersion>.Instance.SDV;
			if(string.IsNullOrEmpty(sdvData))
			{
				return;
			}

			int hashCode = sdvData.GetHashCode();
			if(hashCode != _sdvHash)
			{
				HandleSdvHashUpdated();
			}
		}

		private void HandleSdvHashUpdated()
		{
			// An SDV change before any initialization has started is ignored, leaving the first
			// load to an explicit Initialize or InitializeBeforeLogin call.
			if (!IsInitialized && !_isInitializing)
			{
				return;
			}

			Initialize();
		}

		public void Initialize()
		{
			// The hash is recorded before the coroutine starts, so context updates carrying the
			// same SDV during the download do not start another initialization.
			_sdvHash = GameContextModel<string, SystemDataVersion>.Instance.SDV.GetHashCode();
			AddResourceLoader();
			StartCoroutine(InternalInitialize());
		}

		public void InitializeBeforeLogin()
		{
			AddResourceLoader();
			BootstrapInitialize();
		}

		/// <summary>
		/// Synchronous path that uses only Resources. Each missing asset appends an error and
		/// returns before _manifest is set, so IsInitialized stays false; success never sets
		/// HasLoadedServerManifest.
		/// </summary>
		void BootstrapInitialize()
		{
			_initializeErrorMessage = string.Empty;

			AssetBundleManifest manifest = null;
			TextAsset manifestAsset = Resources.Load<TextAsset>(kBundleManifestName);
			if (manifestAsset != null)
			{
				// The dependency manifest ships as a bundle's bytes; Unload(false) releases the
				// bundle but keeps the loaded AssetBundleManifest object usable.
				AssetBundle manifestBundle = AssetBundle.CreateFromMemoryImmediate (manifestAsset.bytes);
				manifest = manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
				manifestBundle.Unload(false);
			}
			else
			{
				_initializeErrorMessage += "No Manifest";
				return;
			}

			Dictionary<string, AssetMetaInfoMessage> serverManifest = new Dictionary<string, AssetMetaInfoMessage>();
			TextAsset serverManifestAsset = Resources.Load<TextAsset>(kServerManifestPath);
			if (serverManifestAsset != null)
			{
				serverManifest = DeserializeManifest(serverManifestAsset.bytes);
			}
			else
			{
				_initializeErrorMessage += "No Manifest";
				return;
			}

			TextAsset clientManifestAsset = Resources.Load<TextAsset>(kResourceBundleProtobuf);
			if(clientManifestAsset == null)
			{
				_initializeErrorMessage += "No Resource Manifest";
				return;
			}
			Dictionary<string, AssetMetaInfoMessage> clientManifest = DeserializeManifest(clientManifestAsset.bytes);

			_manifest = AssetManifestFactory.MakeAssetManifest(manifest);
			_manifest.UpdateLocationManifest(serverManifest, clientManifest);

			InvokeRepeating("GarbageCollectLoadedAsset", assetGCInterval, assetGCInterval);
		}

		/// <summary>
		/// Yields one frame, then polls every half second until _isInitializing clears or
		/// kWaitForInitializationTimout seconds pass.
		/// </summary>
		IEnumerator WaitForInitializationToFinish()
		{
			yield return 0;

			float timeoutTime = Time.time + kWaitForInitializationTimout;
			while (_isInitializing && Time.time < timeoutTime)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}

		IEnumerator InternalInitialize()
		{
			// A second call waits for the running one; if that one is still busy after the
			// timeout, this call quits and leaves it to finish.
			if (_isInitializing)
			{
				yield return StartCoroutine(WaitForInitializationToFinish());
				if(_isInitializing)
				{
					yield break;
				}
			}
			_isInitializing = true;
			_initializeErrorMessage = string.Empty;
			DownloadRequest<AssetBundle> request = DownloadManager.Instance.DownloadAssetBundle(DependencyManifestUrl, _sdvHash);

			yield return StartCoroutine(request);

			AssetBundleManifest bundleManifest = null;
			if (request.DownloadAsset != null)
			{
				AssetBundle manifestBundle = request.DownloadAsset;
				bundleManifest = manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
				manifestBundle.Unload(false);
			}
			else
			{
				string error = "No Manifest";
				if(request.Error != null)
				{ 
					error = request.Error;
				}
				_initializeErrorMessage += error;
				// Without breakOnManifestLoadFail the run goes on with a null bundleManifest, so
				// the resulting AssetManifest reports no dependencies for any bundle.
				if(breakOnManifestLoadFail)
				{
					_isInitializing = false;
					yield break;
				}
			}

			Dictionary<string, AssetMetaInfoMessage> serverManifest = new Dictionary<string, AssetMetaInfoMessage>();
			DownloadRequest<AssetBundle> assetManifestRequest = DownloadManager.Instance.DownloadAssetBundle(LocationManifestUrl, _sdvHash);
			yield return StartCoroutine(assetManifestRequest);
			// Stays null when the download fails; DeserializeManifest turns null into an empty
			// table, which leaves only client entries after the merge.
			byte[] serverManifestByteArray = null;
			if(assetManifestRequest.DownloadAsset != null)
			{
				AssetBundle bundle = assetManifestRequest.DownloadAsset;
				TextAsset serverManifestBytes = bundle.LoadAsset<TextAsset>(kAssetMetaInfoProtobufFileName);
				serverManifestByteArray = serverManifestBytes.bytes;
				bundle.Unload(false);
			}
			else
			{
				string error = "No Manifest";
				if(assetManifestRequest.Error != null)
				{
					error = assetManifestRequest.Error;
				}
				_initializeErrorMessage += error;
			}

			TextAsset clientManifestBytes = Resources.Load<TextAsset>(kResourceBundleProtobuf);
			byte[] clientManifestByteArray = clientManifestBytes.bytes;

			var processor = ThreadEventProcessor.Instance;
			// Both protobuf tables are deserialized off the main thread from plain byte arrays.
			// Building the manifest, the GC timer, PlayerPrefs and the event are queued to
			// ThreadEventProcessor instead of running on the worker.
			new Thread(() => 
			   {

					serverManifest = DeserializeManifest(serverManifestByteArray);
					Dictionary<string, AssetMetaInfoMessage> clientManifest = DeserializeManifest(clientManifestByteArray);
					processor.AddAction(() => {
						_manifest = AssetManifestFactory.MakeAssetManifest(bundleManifest);
						_manifest.UpdateLocationManifest(serverManifest, clientManifest);

						InvokeRepeating("GarbageCollectLoadedAsset", assetGCInterval, assetGCInterval);
						_hasLoadedServerManifest = true;

						PlayerPrefs.SetInt(kHasCachedManifestsKey, 1);

						// Cleared only after _manifest is replaced, so callers waiting in
						// WaitForInitializationToFinish resume with the new tables in place.
						_isInitializing = false;

						OnServerManifestLoaded();
					});
			   }
			).Start();
		}

		private void AddResourceLoader()
		{
			if(!_assetLoaders.ContainsKey(kResourceLoader))
			{
				ResourcesLoader loader = new ResourcesLoader(kResourceLoader);
				_assetLoaders[kResourceLoader] = loader;
			}
		}

		/// <summary>
		/// Maps the key through the location table to a bundle name and a path inside that bundle.
		/// If the bundle and all its dependencies already have loaders, the asset loads at once;
		/// otherwise the request is queued for LoadAssetBundle. With downloadIfNecessary false it
		/// still queues when DownloadManager already reports the bundle downloaded, and returns the
		/// not-on-client error otherwise.
		/// </summary>
		public AssetLoadRequest LoadAsset(string assetKey, bool downloadIfNecessary = true)
		{
			if (!IsInitialized)
			{
				return CreateAssetLoadRequestError("Trying to load an asset before the asset manager is initialized");
			}

			if(assetKey == null)
			{
				return CreateAssetLoadRequestError("Trying to load a null asset");
			}

			string loaderName = AssetLoaderNameFromAssetKey(assetKey);
			string assetPath = AssetPathFromAssetKey(assetKey);

			if (loaderName == null || assetPath == null)
			{
				return CreateAssetLoadRequestError(string.Format("The asset was not found in the location manifest.\nAsset: {0}",assetKey));
			}

			if (IsLoaderFullyLoaded(loaderName))
			{
				return _assetLoaders[loaderName].LoadAsset(assetPath);
			}

			if (downloadIfNecessary || IsLoaderFinishedDownloading(loaderName))
			{
				DelayedAssetLoadRequest request = new DelayedAssetLoadRequest(assetPath);
				// An existing list means a LoadAssetBundle coroutine for this bundle is already
				// running, so the request only joins it; the first request starts the coroutine.
				if (_downloadingAssetLoaders.ContainsKey(loaderName))
				{
					_downloadingAssetLoaders[loaderName].Add(request);
				}
				else
				{
					_downloadingAssetLoaders[loaderName] = new List<DelayedAssetLoadRequest>();
					_downloadingAssetLoaders[loaderName].Add(request);
					StartCoroutine(LoadAssetBundle(loaderName));
				}
				return request;
			}

			return CreateAssetLoadRequestError(string.Format("Asset is not on client and won't be downloaded.\nAsset:{0}",assetKey));
		}

		/// <summary>
		/// Never downloads: returns an error unless the bundle and every dependency already have
		/// loaders, and otherwise loads asynchronously.
		/// </summary>
		public AssetLoadRequest LoadLocalAssetAsync(string assetKey)
		{
			if (!IsInitialized)
			{
				return CreateAssetLoadRequestError("Trying to load an asset before the asset manager is initialized");
			}

			if(assetKey == null)
			{
				return CreateAssetLoadRequestError("Trying to load a null asset");
			}

			string loaderName = AssetLoaderNameFromAssetKey(assetKey);
			string assetPath = AssetPathFromAssetKey(assetKey);

			if (loaderName == null || assetPath == null)
			{
				return CreateAssetLoadRequestError(string.Format("The asset was not found in the location manifest.\nAsset: {0}",assetKey));
			}

			if(!IsLoaderFullyLoaded(loaderName))
			{
				return CreateAssetLoadRequestError(string.Format("The asset was not loaded in memory (not in resources or preloaded).\nAsset: {0}",assetKey));
			}

			return _assetLoaders[loaderName].LoadAssetAsync(assetPath);
		}

		AssetLoadRequestError CreateAssetLoadRequestError(string error)
		{
			return new AssetLoadRequestError(error);
		}

		/// <summary>
		/// Downloads and registers one bundle without its dependencies, and resolves no queued
		/// requests. Returns null when not initialized, when given null, or when the bundle is
		/// already downloaded.
		/// </summary>
		public AssetLoadRequest CacheLoader(string loaderName)
		{
			if (!IsInitialized || loaderName == null || IsLoaderFinishedDownloading(loaderName))
			{
				return null;
			}

			DownloadRequest<AssetBundle> downloadRequest = DownloadAssetBundle(loaderName);
			StartCoroutine(LoadDownloadingAsset(loaderName, downloadRequest));

			return new AssetLoaderDownloadRequest(downloadRequest); 
		}

		/// <summary>
		/// Starts a download for each dependency, and for the bundle itself, that has no loader
		/// yet. Each download registers its loader on success through LoadDownloadingAsset, and all
		/// of them are awaited as one batch.
		/// </summary>
		IEnumerator LoadAssetBundle(string loaderName)
		{
			if(String.IsNullOrEmpty(loaderName))
			{
				yield break;
			}

			string[] dependencies = _manifest.AssetBundleDependencies(loaderName);
			List<IAsyncRequest> requests = new List<IAsyncRequest>(dependencies.Length + 1);

			//pass through all dependent bundles first
			foreach(string dependentLoader in dependencies)
			{
				if(!_assetLoaders.ContainsKey(dependentLoader))
				{
					DownloadRequest<AssetBundle> dependentRequest = DownloadAssetBundle(dependentLoader);
					requests.Add(dependentRequest);

					StartCoroutine(LoadDownloadingAsset(dependentLoader, dependentRequest));
				}
			}

			if(!_assetLoaders.ContainsKey(loaderName))
			{
				DownloadRequest<AssetBundle> downloadRequest = DownloadAssetBundle(loaderName);
				StartCoroutine(LoadDownloadingAsset(loaderName, downloadRequest));
				requests.Add(downloadRequest);
			}

			BatchAsyncRequest batch = new BatchAsyncRequest(requests);

			yield return StartCoroutine(batch);

			// Checked again after the batch: if the bundle or any dependency still lacks a loader,
			// every queued request is cancelled. Example: bundle b needs a and c and c fails, so
			// each waiting request reports its cancel error.
			if(IsLoaderFullyLoaded(loaderName))
			{
				foreach (DelayedAssetLoadRequest request in _downloadingAssetLoaders[loaderName])
				{
					request.DelayedLoadRequest = _assetLoaders[loaderName].LoadAsset(request.AssetPath);
				}
			}
			else
			{
				foreach (DelayedAssetLoadRequest request in _downloadingAssetLoaders[loaderName])
				{
					request.CancelRequest();
				}
			}

			// Removing the entry lets the next LoadAsset for this bundle start a new coroutine.
			_downloadingAssetLoaders.Remove(loaderName);
		}

		IEnumerator LoadDownloadingAsset(string loaderName, DownloadRequest<AssetBundle> downloadRequest)
		{
			yield return StartCoroutine(downloadRequest);
			// A failed download registers no loader, which is what makes IsLoaderFullyLoaded false
			// afterwards.
			if (downloadRequest.Error == null)
			{
				IAssetLoader loader = AssetBundleLoaderFactory.MakeAssetBundleLoader(downloadRequest.DownloadAsset, loaderName);
				AddAssetLoader(loader);
			}
		}

		public bool IsLoaderFinishedDownloading(string name)
		{
			if (!IsInitialized)
			{
				return false;
			}

			if(kReservedPaths.Contains(name))
			{
				return true;
			}

			// Other names are checked with DownloadManager against the bundle hash from the
			// dependency manifest.
			if (DownloadManager.Instance.IsAssetBundleDownloaded(name, _manifest.AssetBundleHash(name)))
			{
				return true;
			}

			return false;
		}

		public bool IsAssetDownloaded(string assetKey)
		{
			string name = AssetLoaderNameFromAssetKey(assetKey);
			return IsLoaderFinishedDownloading(name);
		}

		/// <summary>
		/// True only if the bundle and every name from GetAllDependencies have loaders. With a and
		/// c as dependencies of b, loaders for a and b alone give false.
		/// </summary>
		bool IsLoaderFullyLoaded(string name)
		{
			if(!_assetLoaders.ContainsKey(name))
			{
				return false;
			}

			string[] dependentBundles = _manifest.AssetBundleDependencies(name);
			foreach(string bundle in dependentBundles)
			{
				if(!_assetLoaders.ContainsKey(bundle))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The location comes from the merged location table and the hash from the dependency
		/// manifest; a bundle absent from the table gives a null location.
		/// </summary>
		DownloadRequest<AssetBundle> DownloadAssetBundle(string assetBundleName)
		{
			string assetLocation = _manifest.AssetBundleLocationForAssetBundleName(assetBundleName);
			Hash128 hash = _manifest.AssetBundleHash(assetBundleName);
			return DownloadManager.Instance.DownloadAssetBundle(assetLocation, hash);
		}

		string AssetLoaderNameFromAssetKey(string assetKey)
		{
			AssetMetaInfoMessage info = _manifest.AssetMetaInfoForAssetKey(assetKey);
			if (info != null)
			{
				return info.bundleName;
			}
			return null;
		}

		string AssetPathFromAssetKey(string assetKey)
		{
			AssetMetaInfoMessage info = _manifest.AssetMetaInfoForAssetKey(assetKey);
			if (info != null)
			{
				return info.assetPath;
			}
			return null;
		}

		/// <summary>
		/// Null input and any deserialization exception both yield an empty table, so such a table
		/// contributes no entries to the merge.
		/// </summary>
		Dictionary<string, AssetMetaInfoMessage> DeserializeManifest(byte[] bytes)
		{
			if (bytes == null)
			{ 
				Debug.Log("AssetManager DeserializeManifest - null bytes passed. (Most likely the asset to deserialize does not exist");
				return new Dictionary<string, AssetMetaInfoMessage>();
			}
			try
			{
				var manifestMessage = ProtobufMessage.Deserialize<AssetMetaInfoDictionaryMessage>(bytes);
				return manifestMessage.data;
			}
			catch(Exception e)
			{
				_initializeErrorMessage += "DeserializeManifest - failed deserialize: " + e.Message;
			}
			return new Dictionary<string, AssetMetaInfoMessage>();
		}

		/// <summary>
		/// The loader is registered at once while its preload runs; a loader with the same name is
		/// replaced.
		/// </summary>
		void AddAssetLoader(IAssetLoader loader)
		{
			if(shouldPreloadDownloadedAssetBundles)
			{
				StartCoroutine(loader.PreloadAssets());
			}
			_assetLoaders[loader.Name] = loader;
		}

		void GarbageCollectLoadedAsset()
		{
			if(_assetLoaders != null)
			{
				// Keys are copied first because removing entries while enumerating the dictionary
				// would throw.
				List<string> loaders = new List<string>(_assetLoaders.Keys);
				foreach (string name in loaders)
				{
					// A loader that reports it unloaded is dropped, so the next request for its
					// bundle goes through the download path again.
					if (_assetLoaders[name].UnloadIfNecessary())
					{
						_assetLoaders.Remove(name);
					}
				}
			}
			Resources.UnloadUnusedAssets();
		}

		void UnloadAllAssetBundles()
		{
			if (_assetLoaders == null)
			{
				return;
			}

			List<string> loaders = new List<string>(_assetLoaders.Keys);
			foreach (string name in loaders)
			{
				_assetLoaders[name].Unload();
			}
		}
	}
}
