using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
    public class CoreTests
    {
        class UserInfoHolder : IUserInfoMessage { public UserInfoMessage UserInfo { get; set; } }

        [Fact]
        public void DictionaryMessageRoundTrips()
        {
            var message = new IntToStringDictionaryMessage(new Dictionary<int, string> { { 3, "bomb" }, { 7, "row" } });
            var copy = ProtobufMessage.Deserialize<IntToStringDictionaryMessage>(message.Serialize());
            Assert.Equal("bomb", copy.data[3]);
            Assert.Equal("row", copy.data[7]);
        }

        [Fact]
        public void ModelReadsItsKeyAfterContextUpdate()
        {
            EngineLoop.Reset();
            var keys = new List<string>();
            GameContextUpdatedHandler handler = updated => keys.AddRange(updated.Keys);
            GameContextController.OnGameContextUpdated += handler;
            var userInfo = UserInfo.Instance;
            userInfo.propertyName = "userInfo";
            Assert.False(userInfo.HasData());
            var message = new UserInfoHolder { UserInfo = new UserInfoMessage { cash = 40 } };
            GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "userInfo", message } });
            GameContextController.OnGameContextUpdated -= handler;
            Assert.Equal(new[] { "userInfo" }, keys);
            Assert.Equal(40, userInfo.Cash);
        }
    }
}
