using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;

//
///Encrypt by MD5
///
///return 128B byte size string
public class MD5Utils : MonoBehaviour 
{
    public static string EncryptString(string strToEncrypt)
    {
        //To UTF8 byte
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes to a string (base 16)
        string hashString = string.Empty;       

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }   
}
