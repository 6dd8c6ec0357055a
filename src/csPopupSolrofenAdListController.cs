/*
 * Keeps the list given to SettingData and logs every ad's title, comma-separated in list order,
 * under this object's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csPopupSolrofenAdListController : MonoBehaviour
{
    public List<Dictionary<String,String>> mInfoList;

    public void SettingData(List<Dictionary<String,String>> _infoList)
    {
        mInfoList = _infoList;
        Debug.Log(name + " shows " + String.Join(", ", _infoList.ConvertAll(_info => _info["title"])));
    }
}
