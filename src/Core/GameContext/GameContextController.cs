/*
 * Holds the game context: every model's data under its key. UpdateGameContext stores the values it
 * is given and then tells every listener which keys changed, with their new values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
	public delegate void GameContextUpdatedHandler(Dictionary<string, object> updatedKeys);

	public class GameContextController : Singleton<GameContextController>
	{
		public static event GameContextUpdatedHandler OnGameContextUpdated;

		Dictionary<string, object> _context = new Dictionary<string, object>();
		List<IGameContextModel> _models = new List<IGameContextModel>();

		public void RegisterModel(IGameContextModel model)
		{
			_models.Add(model);
			model.InitGameContextModel(this);
		}

		public object GetValue(string key)
		{
			return key == null ? null : _context.GetValueOrDefault(key);
		}

		public void UpdateGameContext(Dictionary<string, object> updatedKeys)
		{
			foreach (KeyValuePair<string, object> pair in updatedKeys)
			{
				_context[pair.Key] = pair.Value;
			}
			if (OnGameContextUpdated != null)
			{
				OnGameContextUpdated(updatedKeys);
			}
		}
	}
}
