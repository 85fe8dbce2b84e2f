/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV taken from two static strings. A
 * string encrypted here decrypts only with the same two values. Text becomes bytes as UTF-16 and
 * ciphertext travels as Base64. Null or empty input returns null, and a CryptographicException
 * raised inside the try is logged and also returns null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Belsavel.Core
{
	public static class EncryptRijndael
	{
		private static string _secretKey = "KEY_HERE";
		private static string _secretIv = "IV_HERE_";

		public static string EncryptString(string textToEncrypt)
		{
            if (!string.IsNullOrEmpty(textToEncrypt))
            {
                using RijndaelManaged rm = GetRijndaelManaged();
                try
                {
                    using ICryptoTransform cryptoTransform = rm.CreateEncryptor(rm.Key, rm.IV);
                    byte[] inputBuffer = GetBytesFromUnicodeString(textToEncrypt);
                    // Encrypts the whole buffer in one call. With the default CBC mode and PKCS7
                    // padding, 10 characters (20 bytes) become 32 bytes, which is 44 Base64
                    // characters.
                    byte[] resultBytes = cryptoTransform.TransformFinalBlock(inputBuffer, 0, inputBuffer.Length);
                    if (resultBytes != null)
                    {
                        return Convert.ToBase64String(resultBytes);
                    }
                }
                catch (CryptographicException e)
                {
                    Debug.LogError("Exception while encrypting: " + e.Message);
                }
            }

            return null;
		}

		public static string DecryptString(string encryptedText)
		{
            if (!string.IsNullOrEmpty(encryptedText))
            {
				using RijndaelManaged rm = GetRijndaelManaged();
                try
                {
                    using ICryptoTransform cryptoTransform = rm.CreateDecryptor(rm.Key, rm.IV);
                    // Malformed Base64 raises FormatException, which the catch below does not
                    // handle, so it reaches the caller.
                    byte[] inputBuffer = Convert.FromBase64String(encryptedText);
                    byte[] outputBuffer = cryptoTransform.TransformFinalBlock(inputBuffer, 0, inputBuffer.Length);
                    if (outputBuffer != null)
                    {
                        return GetUnicodeStringFromBytes(outputBuffer);
                    }
                }
                catch (CryptographicException e)
                {
                    Debug.LogError("Exception while decrypting: " + e.Message);
                }
            }

            return null;
		}

		private static RijndaelManaged GetRijndaelManaged()
		{
			RijndaelManaged rm = new RijndaelManaged();
			// The key string must encode to 16, 24 or 32 bytes and the IV string to 16 bytes,
			// which means 8, 12 or 16 characters and 8 characters in UTF-16. Otherwise the
			// assignment throws, and it does so before either caller's try block.
			rm.Key = GetBytesFromUnicodeString(_secretKey);
	 		rm.IV = GetBytesFromUnicodeString(_secretIv);

			return rm;
		}

		private static byte[] GetBytesFromUnicodeString(string s)
		{
            if (!string.IsNullOrEmpty(s))
            {
                return Encoding.Unicode.GetBytes(s);
            }
            return null;
		}

		private static string GetUnicodeStringFromBytes(byte[] bytes)
		{
            if (bytes != null)
            {
                return Encoding.Unicode.GetString(bytes);
            }
            return null;
		}
	}

}
