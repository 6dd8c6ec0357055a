/*
 * Lazily created single instance that passes string reads and writes straight to
 * csEncryptedPlayerPrefs. Building the instance is what fills that class's static five-entry keys
 * array.
 */
using UnityEngine;

public class csPlayerSecure
{
    public csPlayerSecure()
    {
	csEncryptedPlayerPrefs.keys = new string[5];
	csEncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
	csEncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
	csEncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
	csEncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
	csEncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";
    }

    private static csPlayerSecure _instance = null;
    public static csPlayerSecure GetInstance()
    {
        // Created on the first call and reused afterwards, so the keys are assigned once per run.
        if( _instance == null )
        {
            _instance = new csPlayerSecure();         
        }
        return  _instance;
    }

    public void SetString(string _key, string _value)
    {
        csEncryptedPlayerPrefs.SetString(_key, _value);
    }

    public string GetString(string _key)
    {
        return csEncryptedPlayerPrefs.GetString(_key);
    }
         
}
