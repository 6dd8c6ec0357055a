/*
 * Keeps the ad fields given to SettingData and logs the ad's title under this object's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csPopupSolrofenADDialog : MonoBehaviour
{
    public Dictionary<String,String> mInfo;

    public void SettingData(Dictionary<String,String> _info)
    {
        mInfo = _info;
        Debug.Log(name + " shows " + _info["title"]);
    }
}
