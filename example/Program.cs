using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

// The host's part: the ad server stand-in on a free loopback port, and the library pointed at it.
TcpListener _portFinder = new TcpListener(IPAddress.Loopback, 0);
_portFinder.Start();
int _port = ((IPEndPoint)_portFinder.LocalEndpoint).Port;
_portFinder.Stop();
AdServer.Start("http://127.0.0.1:" + _port + "/", Path.Combine(AppContext.BaseDirectory, "adlist.xml"));
csSolrofenLibManager _adLib = csSolrofenLibManager.GetInstance();
_adLib.mSolrofenADServer = "http://127.0.0.1:" + _port + "/ads/mapi/";
// This screen is taller than wide. The tests show such a screen picks the _Port popup prefabs,
// while 800 by 480 picks the _Land ones.
Screen.width = 720;
Screen.height = 1280;

// The scene, as the editor would lay it out.
GameObject _playGameController = new GameObject("PlayGameController");
_playGameController.AddComponent<csGameInfoController>();

GameObject _doorObject = new GameObject("Door");
Animator _doorAnimator = _doorObject.AddComponent<Animator>();
GameObject _doorTile = new GameObject("DoorTile");
csItemHaveEvent _door = _doorTile.AddComponent<csItemHaveEvent>();
_door.mEventKey = "ITEM_GOLD_KEY";
_door.mNormalDoorObject = _doorObject;
// This must sit on the same object as csItemHaveEvent, because Listener finds that component with
// GetComponent on its own object.
_doorTile.AddComponent<csEventListener>();

GameObject _tileMap = new GameObject("TileMap");
csEventTileMapBase _tileController = _tileMap.AddComponent<csEventTileMapBase>();
_tileController.mBlackCoverUnderUI = new GameObject("BlackCoverUnderUI");
_tileController.mBlackCoverUnderUI.SetActive(false);

GameObject _animated = new GameObject("AnimatedObject");
Animator _animator = _animated.AddComponent<Animator>();
_animated.AddComponent<csAnimationFunction>().mTileController = _tileController;
_animated.AddComponent<csAnimationEventAction>().mNotifyObject = _tileController;
_animated.AddComponent<csAnimationDoneListener>();
_animated.AddComponent<csAnimationSound>().mSoundName = "sound_0_16_door_open_close";

GameObject _background = new GameObject("Background");
Renderer _renderer = _background.AddComponent<Renderer>();
// In the tests the offset on both axes is speed times Time.time (2 × 1.5 gives 3). Here that would
// log (0.25, 0.25), (0.50, 0.50) and (0.75, 0.75) over the three frames.
_background.AddComponent<csAnimateUVs>().mSpeed = 0.5f;

GameObject _optionsPopup = new GameObject("OptionsPopup");
csMainMessageSet _messageSet = _optionsPopup.AddComponent<csMainMessageSet>();
foreach (string _buttonName in new[] { "BGMButton", "EffectButton", "VibrationButton" })
{
    GameObject _button = new GameObject(_buttonName);
    _button.AddComponent<Animator>();
    _messageSet.mButtonObject.Add(_button);
}

// Saved options, and no key item yet.
csPlayerSecure.GetInstance().SetString("BGM_AudioOption", "Y");
csPlayerSecure.GetInstance().SetString("Effect_AudioOption", "N");
csPlayerSecure.GetInstance().SetString("VibrationOption", "Y");

List<GameObject> _scene = new List<GameObject> { _playGameController, _doorObject, _doorTile, _tileMap, _tileController.mBlackCoverUnderUI, _animated, _background, _optionsPopup };
_scene.AddRange(_messageSet.mButtonObject);
foreach (GameObject _gameObject in _scene)
    _gameObject.SendMessage("Start");
for (int _frame = 1; _frame <= 3; _frame++)
{
    Time.time = _frame * 0.5f;
    foreach (GameObject _gameObject in _scene)
        _gameObject.SendMessage("Update");
    Debug.Log("Frame " + _frame + ": texture offset " + _renderer.material.mainTextureOffset + " on layer " + _renderer.sortingLayerName);
}

// What the player, the animations and the game's buttons deliver.
Action _logDoor = () => Debug.Log("Door " + _door.mEventState + ", door triggers: [" + string.Join(", ", _doorAnimator.mTriggers) + "]");
Debug.Log("After Start:");
_logDoor();
// The door is locked, so this action and the silver key should add no trigger. The gold key
// unlocks and opens it, and the arrival then opens it once more.
_doorTile.SendMessage("EventFromPlayerAction");
_logDoor();
_door.ItemUseForEventTile("ITEM_SILVER_KEY");
_logDoor();
_door.ItemUseForEventTile("ITEM_GOLD_KEY");
_logDoor();
_doorTile.SendMessage("EventActionArrivedEvenTile");
_logDoor();

_animated.SendMessage("StartAnimationDone");
_animated.SendMessage("SoundPlay");
_animated.SendMessage("AnimationEventAction");
_animated.SendMessage("EnableBlackCoverUnderUI");
Debug.Log("Animator triggers: [" + string.Join(", ", _animator.mTriggers) + "], black cover active: " + _tileController.mBlackCoverUnderUI.activeSelf);

_optionsPopup.SendMessage("Setting");
foreach (GameObject _button in _messageSet.mButtonObject)
    Debug.Log(_button.name + " triggers: [" + string.Join(", ", _button.GetComponent<Animator>().mTriggers) + "]");

_adLib.SettingLanguage("KO");
// The stub's WWW posts at once and StartCoroutine runs to the end, so the list is already loaded
// when this call returns.
_adLib.LoadAdDataFromServer();
Debug.Log("Ad state: " + _adLib.GetAdRenderState());
for (int _show = 1; _show <= 4; _show++)
{
    _adLib.ShowSolrofenAd();
    Debug.Log("Ad state: " + _adLib.GetAdRenderState());
}
_adLib.ShowpopupSolrofenAdList();
_adLib.CheckStatusServer_Call("3", "cpm");
_adLib.CheckStatusServer_Click("2", "mid", () => Debug.Log("Click action: open the ad's link"));
