using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Belsavel.Core
{
	//For Encrypting encrypt high-level client sensitive datas
	class EncryptRSA
	{
		public static string Encrypt(string plainText)
		{
			var publicKey = Resources.Load<TextAsset>("public_key");
			if(publicKey == null) return null;
			var clientCertificate = new X509Certificate2(publicKey.bytes);
			if(clientCertificate == null) return null;
			var rsa = (RSACryptoServiceProvider)clientCertificate.PublicKey.Key;
			if(rsa == null) return null;
			// Blocks of at most 500 bytes of the UTF-8 text, so a non-ASCII letter cannot push a
			// block past what one RSA block holds.
			var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
			var cypherTextSize = (int)Math.Ceiling((double)plainTextBytes.Length / (500)) * 512;
			var encrypted = new byte[cypherTextSize];
			var n = 0;
			for(var i = 0; i < plainTextBytes.Length; i+= 500)
			{
				var blockSize = Math.Min(500,plainTextBytes.Length - i);
				var bytesPlainTextData = new byte[blockSize];
				Array.Copy(plainTextBytes, i, bytesPlainTextData, 0, blockSize);
				var bytesCypherText = rsa.Encrypt(bytesPlainTextData, false);
				if(bytesCypherText == null) return null;
				Array.Copy(bytesCypherText,0,encrypted,n,512);
				n += 512;
			}
			return Convert.ToBase64String(encrypted);
		}
	}
}
