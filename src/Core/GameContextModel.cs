/*
 * A singleton model whose Data is the game-context value stored under its propertyName.
 */
using UnityEngine;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
	/// <summary>
	/// TSelf is the concrete model, so each model type has its own Singleton instance.
	/// </summary>
	public class GameContextModel<TMessage, TSelf> : Singleton<TSelf>, IGameContextModel
		where TMessage : class
		where TSelf : MonoBehaviour
	{
		public string propertyName;
		public bool optional;
		public CacheDataType cacheType;

		GameContextController _gcController;

		public TMessage Data
		{
			get
			{
				// Before InitGameContextModel runs, Data falls back to the controller singleton,
				// so unregistered models still read.
				GameContextController controller = _gcController != null ? _gcController : GameContextController.Instance;
				// The cast gives null for a missing key or a value of another type, which HasData
				// reports.
				return controller.GetValue(propertyName) as TMessage;
			}
		}

		public bool HasData()
		{
			return Data != null;
		}

		public virtual void InitGameContextModel(GameContextController gcController)
		{
			_gcController = gcController;
		}
	}
}
