using UnityEngine;
using System.Collections.Generic;

public class csEventListener : MonoBehaviour
{
    /// <summary>
    /// Receives the events of its tile; a door tile's csItemHaveEvent opens on action or arrival
    /// while unlocked, and unlocks and opens when its key item is used.
    /// </summary>
    public virtual void Listener(string _eventType, Dictionary<string, string> _option)
    {
        Debug.Log("Listener " + name + " : " + _eventType);

        csItemHaveEvent _itemHaveEvent = gameObject.GetComponent<csItemHaveEvent>();
        if( _itemHaveEvent == null )
            return;

        if( _eventType == "ACTION" || _eventType == "PASSTILE" )
        {
            if( _itemHaveEvent.mEventState == "UNLOCK" )
                _itemHaveEvent.TryToDoorOpen();
        }
        else if( _eventType == "ITEMUSE" && _option["ITEM"] == _itemHaveEvent.mEventKey )
        {
            _itemHaveEvent.mEventState = "UNLOCK";
            _itemHaveEvent.TryToDoorOpen();
        }
    }
}
