/*
 * Base for item summary models: Awake subscribes to game context updates and OnDestroy
 * unsubscribes. Any update whose keys include "ItemSummaries" calls RefreshSummaries, which is
 * empty here for subclasses to override.
 */
using System.Collections.Generic;
using Belsavel.Items;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Summaries {
  public abstract class ItemSummaries<S> : GameContextModel<ItemSummariesMessage, S>
  where S: MonoBehaviour  {
    private const string ITEM_SUMMARIES_GAME_CONTEXT_MODEL_KEY = "ItemSummaries";

    private void Awake() {
      GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
    }

    protected override void OnDestroy() {
      GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
    }

    protected void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
      // Only the key's presence matters; its value is never read here.
      if (updatedKeys.ContainsKey(ITEM_SUMMARIES_GAME_CONTEXT_MODEL_KEY)) {
        RefreshSummaries();
      }
    }

    protected virtual void RefreshSummaries() {

    }
  }
}
