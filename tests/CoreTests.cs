/*
 * Tests core plumbing: a protobuf dictionary message surviving serialization, a model reading its
 * value once the game context is updated under its property name, and item summaries that refresh
 * only on their own key and only while their object exists. The context tests reset EngineLoop
 * first, because GameContextController and the models are shared singletons.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.Items;
using Belsavel.Summaries;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Wraps a UserInfoMessage so it can be sent to the game context under the model's key.
        /// </summary>
        class UserInfoHolder : IUserInfoMessage { public UserInfoMessage UserInfo { get; set; } }

        /// <summary>ItemSummaries is a base that no class of the game extends; this one counts its refreshes.</summary>
        class CountingSummaries : ItemSummaries<CountingSummaries>
        {
            public int refreshes;
            /// <summary>
            /// Replaces the real refresh with a count, so the test can tell how many context
            /// updates reached the summaries.
            /// </summary>
            protected override void RefreshSummaries() { refreshes++; }
        }

        [Fact]
        public void DictionaryMessageRoundTrips()
        {
            var message = new IntToStringDictionaryMessage(new Dictionary<int, string> { { 3, "bomb" }, { 7, "row" } });
            // Serializes and deserializes the message, then checks that both int keys map to the
            // same strings as before.
            var copy = ProtobufMessage.Deserialize<IntToStringDictionaryMessage>(message.Serialize());
            Assert.Equal("bomb", copy.data[3]);
            Assert.Equal("row", copy.data[7]);
        }

        [Fact]
        public void ModelReadsItsKeyAfterContextUpdate()
        {
            EngineLoop.Reset();
            var keys = new List<string>();
            // The handler records the keys of each update and is removed again afterwards, so
            // later tests do not call it.
            GameContextUpdatedHandler handler = updated => keys.AddRange(updated.Keys);
            GameContextController.OnGameContextUpdated += handler;
            var userInfo = UserInfo.Instance;
            userInfo.propertyName = "userInfo";
            Assert.False(userInfo.HasData());
            var message = new UserInfoHolder { UserInfo = new UserInfoMessage { cash = 40 } };
            GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "userInfo", message } });
            GameContextController.OnGameContextUpdated -= handler;
            // Only the one key sent should reach listeners, and the model then shows the cash of
            // 40 from the message.
            Assert.Equal(new[] { "userInfo" }, keys);
            Assert.Equal(40, userInfo.Cash);
        }

        [Fact]
        public void ItemSummariesRefreshOnTheirKeyUntilDestroyed()
        {
            EngineLoop.Reset();
            var go = new GameObject("Summaries");
            var summaries = go.AddComponent<CountingSummaries>();
            // An update under "Crafts" must not trigger a refresh; the next update under
            // "ItemSummaries" gives the single expected refresh.
            GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "Crafts", null } });
            GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "ItemSummaries", new ItemSummariesMessage() } });
            // After the object is destroyed and a frame has run, a further ItemSummaries update
            // must not reach the component, so the count stays at 1.
            Object.Destroy(go);
            EngineLoop.RunFrame();
            GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "ItemSummaries", new ItemSummariesMessage() } });
            Assert.Equal(1, summaries.refreshes);
        }
    }
}
