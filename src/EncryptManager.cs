/*
 * Recovers stored text by base64-decoding it, reading the bytes as UTF-8 and XOR-ing each
 * character with a repeating key. encode applies the same XOR and then base64-encodes; because XOR
 * with the same key undoes itself, decode(encode(s)) returns s. Every class here uses the lazily
 * created shared instance to decode coroutine names, tags and animation clip names at each call.
 */
using System;
using System.Text;

public class EncryptManager
{
    public const string KEY = "banruoipix";

    private static EncryptManager instance;

    /// <summary>
    /// Created on the first call and reused for every later one.
    /// </summary>
    public static EncryptManager getInstance()
    {
        if (instance == null)
        {
            instance = new EncryptManager();
        }

        return instance;
    }

    public string decode(string text)
    {
        byte[] data = Convert.FromBase64String(text);

        return xorMessage(Encoding.UTF8.GetString(data));
    }

    public string encode(string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(xorMessage(text));

        return Convert.ToBase64String(data);
    }

    private string xorMessage(string message)
    {
        try
        {
            if (message == null)
                return null;

            char[] key = KEY.ToCharArray();
            char[] msg = message.ToCharArray();

            int msgLen = msg.Length;
            int keyLen = key.Length;

            char[] result = new char[msgLen];
            for (int i = 0; i < msgLen; i++)
            {
                // Character i is XOR-ed with key character i modulo the key length, so the key
                // repeats every 10 characters.
                result[i] = (char)(msg[i] ^ key[i % keyLen]);
            }

            return new string(result);
        }
        catch (Exception)
        {
            // Only failures inside the XOR step return null. Malformed base64 throws from
            // Convert.FromBase64String in decode before this method is reached.
            return null;
        }
    }
}
