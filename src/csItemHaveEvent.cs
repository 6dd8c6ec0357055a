/*
 * Unity component for an event tile, a door by default, that sets its lock state from stored game
 * data on Start. It forwards player actions, arrival on the tile and item use to a csEventListener
 * on the same object as "ACTION", "PASSTILE" and "ITEMUSE" events, and can fire an "open" trigger
 * on a linked door Animator.
 */
using UnityEngine;
using System.Collections.Generic;

public class csItemHaveEvent : MonoBehaviour
{
    public GameObject mNormalDoorObject ;

    public string mEventType ="DOOR";
    public string mEventKey=  "default";
    public string mEventState= "UNLOCK";
    public string mEventCurrentInfo = string.Empty;
    public string mEventOption = string.Empty;

    public string mOpenDoorSound = "sound_0_16_door_open_close";
    public string mLockDoorSound = "sound_0_19_door_lock_already";

	void Start ()
	{
        RefreshEventTileState();
	}

    public void RefreshEventTileState()
    { 
        if(  mEventType == "DOOR" )
        { 
            // check ItemStorage 
            GameObject _gameMainController = GameObject.Find("PlayGameController");
            csGameInfoController _gameInfoController = _gameMainController.GetComponent<csGameInfoController>();
            // The lookup runs even when the key is "default", but its result is used only for
            // other keys.
            string _data = _gameInfoController.GetStringData(mEventKey);

            // With the "default" key the state set in the inspector is kept; otherwise no stored
            // data for the key means LOCK, and any stored value means UNLOCK.
            if( mEventKey != "default")
            {
                if( _data == string.Empty)
                    mEventState ="LOCK";
                else
                    mEventState ="UNLOCK";
            }  
        }
    }

	// Update is called once per frame
	void Update ()
	{
	}

    public void EventFromPlayerAction()
    {
        csEventListener _eventListener = gameObject.GetComponent<csEventListener>();
        // The listener is optional; without one the event is dropped.
        if(  _eventListener != null )
        {
            _eventListener.Listener("ACTION", null );
        }
    }

    public void EventActionArrivedEvenTile()
    { 
        csEventListener _eventListener = gameObject.GetComponent<csEventListener>();
        if(  _eventListener != null )
        {
            _eventListener.Listener("PASSTILE", null );
        }
    }

    public void ItemUseForEventTile(string _itemKey)
    {
        Dictionary<string, string> _option = new Dictionary<string, string>();
        // The used item's key is passed to the listener under "ITEM".
        _option.Add(  "ITEM", _itemKey );

        csEventListener _eventListener = gameObject.GetComponent<csEventListener>();
        if(  _eventListener != null )
        {
            _eventListener.Listener("ITEMUSE", _option);
        }
    }

    public void TryToDoorOpen()
    {
        if( mNormalDoorObject != null )
        {
            Animator _anim = mNormalDoorObject.GetComponent<Animator>();
            _anim.SetTrigger("open");
        }
    }

}
