/*
 * Wraps the inherited DES helpers with one fixed key: SetStr encrypts text, GetStr decrypts it,
 * and the typed getters parse the decrypted text, throwing when it does not parse.
 */
using UnityEngine;

public class KZEncrypt : TSEncrypt
{
	static string _encryptKey = "CHANGEME";

    public static string SetStr(string n)
    {
        return TSEncrypt.EncryptDES(n, _encryptKey);
    }

    public static bool GetBool(string n)
    {
        return bool.Parse(GetStr(n));
    }

    public static int GetInt(string n)
    {
        return int.Parse(GetStr(n));
    }

    public static string GetStr(string n)
    {
        return TSEncrypt.DecryptDES(n.ToString(), _encryptKey);
    }

    public static float GetFloat(string n)
    {
        return float.Parse(GetStr(n));
    }
}
