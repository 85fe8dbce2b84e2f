/*
 * Base of every protobuf message. Serialize writes the message with protobuf-net; Deserialize reads
 * one back. Classes marked [ProtoContractTemplate] (dictionary and list messages) carry no
 * [ProtoContract] of their own, so they are added to the model here, their one field (data or
 * values) as field 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf.Meta;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	public class ProtobufMessage
	{
		static readonly RuntimeTypeModel _model = CreateModel();

		static RuntimeTypeModel CreateModel()
		{
			RuntimeTypeModel model = RuntimeTypeModel.Create();
			foreach (Type type in typeof(ProtobufMessage).Assembly.GetTypes())
			{
				if (!type.IsAbstract && !type.ContainsGenericParameters && type.GetCustomAttribute<ProtoContractTemplate>() != null)
				{
					model.Add(type, false).Add(1, type.GetFields(BindingFlags.Public | BindingFlags.Instance).Single().Name);
				}
			}
			return model;
		}

		public byte[] Serialize()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				_model.Serialize(stream, this);
				return stream.ToArray();
			}
		}

		public static T Deserialize<T>(byte[] bytes) where T : ProtobufMessage
		{
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return (T)_model.Deserialize(stream, null, typeof(T));
			}
		}
	}
}
