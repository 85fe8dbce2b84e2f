/*
 * One entry of an asset location table: which bundle holds the asset, where that bundle is fetched
 * from, the path inside it, and an md5 that AssetManifest compares to choose between client and
 * server entries.
 */
using System;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.Core
{
	[Serializable]
	[ProtoContract]
	public class AssetMetaInfoMessage : Belsavel.Core.Protobuf.ProtobufMessage
	{
		[ProtoMember(1)]
		public string assetName;
		//Path to be used with load on the AssetBundle object
		[ProtoMember(2)]
		public string assetPath;
		[ProtoMember(3)]
		public string bundleName;
		[ProtoMember(4)]
		public string bundleLocation;
		/// <summary>
		/// Has no ProtoMember attribute, so protobuf-net leaves it out of the serialized data.
		/// </summary>
		public Version contentVersion;
		[ProtoMember(5)]
		public byte[] md5;

		public AssetMetaInfoMessage(
			string assetName,
			string assetPath,
			string bundleName,
			string bundleLocation,
			Version contentVersion,
			byte[]	md5
		)
			: base()
		{
			this.assetName = assetName;
			this.assetPath = assetPath;
			this.bundleName = bundleName;
			this.bundleLocation = bundleLocation;
			this.contentVersion = contentVersion;
			this.md5 = md5;
		}

		public AssetMetaInfoMessage()
			: base()
		{
		}
	}
}
