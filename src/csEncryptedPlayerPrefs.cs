using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public static class csEncryptedPlayerPrefs
{
    public static string[] keys;

    /// <summary>
    /// Saves the value encrypted with AES under a key picked from keys; the saved text is the key's
    /// index, then the IV and the cipher text in base 64.
    /// </summary>
    public static void SetString(string _key, string _value)
    {
        int _index = RandomNumberGenerator.GetInt32(keys.Length);
        using (Aes _aes = CreateAes(_index))
        {
            byte[] _plain = Encoding.UTF8.GetBytes(_value);
            byte[] _cipher = _aes.EncryptCbc(_plain, _aes.IV);
            PlayerPrefs.SetString(_key, _index + ":" + Convert.ToBase64String(_aes.IV) + ":" + Convert.ToBase64String(_cipher));
        }
    }

    public static string GetString(string _key)
    {
        string _saved = PlayerPrefs.GetString(_key);
        if( _saved == "" )
            return string.Empty;

        string[] _parts = _saved.Split(':');
        using (Aes _aes = CreateAes(int.Parse(_parts[0])))
        {
            byte[] _plain = _aes.DecryptCbc(Convert.FromBase64String(_parts[2]), Convert.FromBase64String(_parts[1]));
            return Encoding.UTF8.GetString(_plain);
        }
    }

    private static Aes CreateAes(int _index)
    {
        Aes _aes = Aes.Create();
        _aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(keys[_index]));
        return _aes;
    }
}
