/*
 * Listens for the game events that quests count. Initialize subscribes it once; each won level's
 * DestroyTilesAndWinEvent adds its count to the tally of that tile type.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Events;

namespace Belsavel.Game.Quests
{
	public class AppQuestListener : MonoBehaviour
	{
		public readonly Dictionary<int, int> destroyedTilesByType = new Dictionary<int, int>();
		bool _initialized;

		public void Initialize()
		{
			if (_initialized)
			{
				return;
			}
			_initialized = true;
			EventManager.AddListener<DestroyTilesAndWinEvent>(OnDestroyTilesAndWin);
		}

		void OnDestroyTilesAndWin(GameEvent gameEvent)
		{
			DestroyTilesAndWinEvent destroyed = (DestroyTilesAndWinEvent)gameEvent;
			int count;
			destroyedTilesByType.TryGetValue(destroyed.tileType, out count);
			destroyedTilesByType[destroyed.tileType] = count + destroyed.count;
		}
	}
}
