/*
 * The shared setup of every game. Start runs it once the scene's components have woken, then
 * raises OnSharedInitFinished for the app's own start. InitSerialization teaches LitJson the types
 * the messages hold that it cannot map by itself (a Version travels as its string).
 */
using System;
using LitJson;
using UnityEngine;

namespace Belsavel.Core.Initialization
{
	public class SharedInit : MonoBehaviour
	{
		public static event Action OnSharedInitFinished;

		public static void InitSerialization()
		{
			JsonMapper.RegisterExporter<Version>((version, writer) => writer.Write(version.ToString()));
			JsonMapper.RegisterImporter<string, Version>(text => new Version(text));
		}

		void Start()
		{
			DontDestroyOnLoad(gameObject);
			InitSerialization();
			if (OnSharedInitFinished != null)
			{
				OnSharedInitFinished();
			}
		}
	}
}
