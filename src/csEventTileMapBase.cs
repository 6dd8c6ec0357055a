/*
 * Switches on mBlackCoverUnderUI for an EnableBlackCoverUnderUI event, then hands every event,
 * that one included, to the base listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEventTileMapBase : csEventListener
{
    public GameObject mBlackCoverUnderUI;

    public override void Listener(string _eventType, Dictionary<string, string> _option)
    {
        if( _eventType == "EnableBlackCoverUnderUI" )
            mBlackCoverUnderUI.SetActive(true);
        base.Listener(_eventType, _option);
    }
}
