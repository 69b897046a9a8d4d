/*
 * Converts strings to and from Base64 text by XORing each character with the repeating KEY
 * constant. Since XOR undoes itself, decode reverses encode by Base64-decoding and XORing again.
 * Both directions trim whitespace from the result.
 */
using System;
using System.Text;
using UnityEngine;

public class EncryptManager
{
	public const String KEY = "com.chicken.shooter.space.defense";
	private static EncryptManager instance;

    public static string decode(string text){
		byte[] data = Convert.FromBase64String (text);
		String result = xorMessage(Encoding.UTF8.GetString(data)).Trim();
		return result;
	}

	public static string encode(string text){
		byte[] data = Encoding.UTF8.GetBytes(xorMessage(text).Trim());
		String result = Convert.ToBase64String(data);
		return result;
	}


	private static string xorMessage(string message){
        try
        {
            if (message == null)
            {
                return null;
            }
            char[] keyArr = KEY.ToCharArray();
            char[] msgArr = message.ToCharArray();

            int msgLen = msgArr.Length;
            int keyLen = keyArr.Length;

            char[] newMsg = new char[msgLen];
            for (int i = 0; i < msgLen; i++)
            {
                // Key index wraps: character i uses key character i % keyLen, so output length
                // equals input length.
                newMsg[i] = (char)(msgArr[i] ^ keyArr[i % keyLen]);
            }
            msgArr = null;
            keyArr = null;
            return new String(newMsg);
        }
        catch (Exception)
        {
            // A null message or any exception returns null instead of throwing.
            return null;
        }
    }
}
