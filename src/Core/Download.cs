/*
 * Wraps one WWW request so a coroutine can yield on it, with MoveNext returning true until the
 * request is done or cancelled. StartRequest must be called to create the WWW; until then
 * IsFinished stays false and a yielding coroutine keeps waiting. State is held as two bits in
 * _requestStateMask plus a disposed flag, and GetAsset reads the result according to the requested
 * class.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Belsavel.Core
{
	public class Download : IEnumerator, IDisposable
	{
		const string kCanceledError = "This request was canceled";
		const string kDisposedError = "This request has been disposed, and should not be accessed.";
		const int kCanceledBit = 1;
		const int kStartedBit = 1 << 1;

		bool _disposed;
		int _requestStateMask;
		string _url;
		WWW _request;

		public Download(string url)
		{
			_url = url;
			_disposed = false;
		}

		public string Url
		{
			get
			{
				return _url;
			}
		}

		public WWW Request
		{
			get
			{
				return _request;
			}
		}

		public float Progress
		{
			get
			{
				if(Request != null)
				{
					return Request.progress;
				}

				if(IsCanceled)
				{
					return 1.0f;
				}

				return 0.0f;
			}
		}

		public bool IsFinished
		{
			get
			{
				return IsCanceled || (Request != null && Request.isDone);
			}
		}

		public bool IsStarted
		{
			get
			{
				return (_requestStateMask & kStartedBit) != 0;
			}
		}

		public bool IsCanceled
		{
			get
			{
				return (_requestStateMask & kCanceledBit) != 0;
			}
		}

		/// <summary>
		/// A cancellation is reported first, then the WWW error, and the disposed message only once
		/// the WWW has been released.
		/// </summary>
		public string Error
		{
			get
			{
				if(IsCanceled)
				{
					return kCanceledError;
				}
				if(Request != null)
				{
					return Request.error;
				}
				if(_disposed)
				{
					return kDisposedError;
				}
				return null;
			}
		}

		public void StartRequest()
		{
			if (!_disposed) 
			{
				_request = CreateRequest(Url);
				_requestStateMask |= kStartedBit;
			} 
			else 
			{
				Debug.LogWarningFormat("Trying to start a disposed download request: {0}", Url);
			}
		}

		/// <summary>
		/// Disposes first, so a cancelled download drops its WWW and Progress reports 1.
		/// </summary>
		public void CancelRequest()
		{
			Dispose();
			_requestStateMask |= kCanceledBit;
		}

		protected virtual WWW CreateRequest(string url)
		{
			return new WWW(url);
		}

		/// <summary>
		/// Returns null unless the download finished without error. AssetBundle, byte[], Texture2D
		/// and AudioClip are read from the WWW; any other type gives null.
		/// </summary>
		public T GetAsset<T>() where T : class
		{
			if(!IsFinished || IsCanceled || Error != null)
			{
				return null;
			}

			Type tType = typeof(T);
			if(tType.Equals(typeof(AssetBundle)))
			{
				return Request.assetBundle as T;
			}
			if(tType.Equals(typeof(byte[])))
			{
				return Request.bytes as T;
			}
			if(tType.Equals(typeof(Texture2D)))
			{
				return Request.textureNonReadable as T;
			}
			if(tType.Equals(typeof(AudioClip)))
			{
				return Request.audioClip as T;
			}
			return null;
		}

		#region IEnumerator
		public object Current
		{
			get
			{
				return null;
			}
		}

		public bool MoveNext()
		{
			return !IsFinished;
		}

		public void Reset()
		{
		}
		#endregion // IEnumerator 

		#region IDisposable
		public void Dispose()
		{
			if(Request != null)
			{
				Request.Dispose();
				_request = null;
			}
			_disposed = true;
		}
		#endregion // IDisposable
	}
}
