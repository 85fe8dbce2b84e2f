/*
 * Sends requests to the game server at AppConfig's ServerUrl, one POST of the serialized message
 * to ServerUrl/<request name>. A success hands the answer's game context values and model
 * messages to the GameContextController and then tells the observer; an error answer or a failed connection
 * tells the observer and then every OnAPIRequestError subscriber.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	public class StormAPI : Singleton<StormAPI>
	{
		public delegate void APIRequestCallback(IAPIRequest request, ResponseMessage response);

		public static event APIRequestCallback OnAPIRequestError = (request, response) => { };

		public void PerformRequest<T>(IAPIRequestObserver observer) where T : ProtobufMessage, IAPIRequest, new()
		{
			PerformRequest<T>(new T(), observer);
		}

		public void PerformRequest<T>(T message, IAPIRequestObserver observer) where T : ProtobufMessage, IAPIRequest
		{
			StartCoroutine(SendRequest(message, observer));
		}

		IEnumerator SendRequest(ProtobufMessage message, IAPIRequestObserver observer)
		{
			IAPIRequest request = (IAPIRequest)message;
			WWW www = new WWW(AppConfig.Instance.ServerUrl.TrimEnd('/') + "/" + request.RequestMessage.name, message.Serialize());
			while (!www.isDone)
			{
				yield return null;
			}

			ResponseMessage response = www.error != null ? ResponseMessage.ConnectionError(www.error) : ProtobufMessage.Deserialize<ResponseMessage>(www.bytes);
			if (response.ErrorMessage != null)
			{
				observer.OnAPIRequestError(request, response);
				OnAPIRequestError(request, response);
				yield break;
			}
			Dictionary<string, object> updatedKeys = response.gameContext.ToDictionary(entry => entry.Key, entry => (object)entry.Value);
			foreach (KeyValuePair<string, ProtobufMessage> model in response.deserializedModelMessages)
			{
				updatedKeys[model.Key] = model.Value;
			}
			if (updatedKeys.Count > 0)
			{
				GameContextController.Instance.UpdateGameContext(updatedKeys);
			}
			observer.OnAPIRequestSuccess(request, response);
		}
	}
}
