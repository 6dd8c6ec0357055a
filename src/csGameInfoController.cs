using UnityEngine;

public class csGameInfoController : MonoBehaviour
{
    /// <summary>
    /// The game's saved value for the key, string.Empty when none was saved.
    /// </summary>
    public string GetStringData(string _key)
    {
        return csPlayerSecure.GetInstance().GetString(_key);
    }
}
