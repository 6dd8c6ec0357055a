using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene, PlayerPrefs and the ad library's instance are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A bare subclass, used only by the singleton test below, to reach Singleton&lt;T&gt;.
/// </summary>
public class csSceneSingleton : Singleton<csSceneSingleton>
{
}

public class GameTests
{
    public static string CaptureLog(Action _action)
    {
        TextWriter _console = Console.Out;
        StringWriter _log = new StringWriter();
        Console.SetOut(_log);
        try
        {
            _action();
        }
        finally
        {
            // Restored in finally, so an action that throws, such as a failing Assert, still
            // leaves the console as it was.
            Console.SetOut(_console);
        }
        return _log.ToString();
    }

    [Fact]
    public void Singleton_FindsTheSceneInstance_AndGivesNullWithoutOne()
    {
        // With no instance in the scene, GetInstance gives null and logs "Nothing" followed
        // straight by the type's name. This holds only until the AddComponent below puts one in
        // the shared scene for good.
        Assert.Contains("Nothing" + typeof(csSceneSingleton), CaptureLog(() => Assert.Null(csSceneSingleton.GetInstance)));

        csSceneSingleton _singleton = new GameObject("Singleton").AddComponent<csSceneSingleton>();
        Assert.Same(_singleton, csSceneSingleton.GetInstance);
    }

    [Fact]
    public void AnimateUVs_PutsItsRendererOnForeground_AndScrollsWithTime()
    {
        GameObject _background = new GameObject("ScrollingBackground");
        Renderer _renderer = _background.AddComponent<Renderer>();
        _background.AddComponent<csAnimateUVs>().mSpeed = 2f;

        // After Start and one Update at 1.5 seconds, the layer must read Foreground and both
        // offsets must be 2 × 1.5 = 3.
        _background.SendMessage("Start");
        Time.time = 1.5f;
        _background.SendMessage("Update");

        Assert.Equal("Foreground", _renderer.sortingLayerName);
        Assert.Equal(3f, _renderer.material.mainTextureOffset.x);
        Assert.Equal(3f, _renderer.material.mainTextureOffset.y);
    }

    [Fact]
    public void AnimationReceivers_TakeTheirEventsWithNoEffect()
    {
        GameObject _animated = new GameObject("QuietAnimation");
        Animator _animator = _animated.AddComponent<Animator>();
        csAnimationSound _sound = _animated.AddComponent<csAnimationSound>();

        string _log = CaptureLog(() =>
        {
            // AddComponent runs Awake inside the capture too, so neither Awake nor these calls,
            // with or without a sound name, may log anything.
            _animated.AddComponent<csAnimationDoneListener>().StartAnimationDone();
            _sound.SoundPlay();
            _sound.mSoundName = "sound_0_16_door_open_close";
            _sound.SoundPlay();
        });

        Assert.Empty(_log);
        Assert.Empty(_animator.mTriggers);
    }

    [Fact]
    public void AnimationEventAction_SetsDefaultTrigger_AndTellsItsListener()
    {
        GameObject _animated = new GameObject("NotifyingAnimation");
        Animator _animator = _animated.AddComponent<Animator>();
        csAnimationEventAction _action = _animated.AddComponent<csAnimationEventAction>();
        _action.mNotifyObject = new GameObject("NotifiedTile").AddComponent<csEventListener>();

        _animated.SendMessage("Start");
        string _log = CaptureLog(() => _animated.SendMessage("AnimationEventAction"));

        Assert.Equal(new[] { "default" }, _animator.mTriggers);
        // Logged by csEventListener.Listener on the notified object. With no csItemHaveEvent
        // there, it stops after this log line.
        Assert.Contains("Listener NotifiedTile : DispatchAnimationEvent", _log);
    }

    [Fact]
    public void AnimationEventAction_WithNoListener_DoesNothing()
    {
        GameObject _animated = new GameObject("UnheardAnimation");
        _animated.AddComponent<Animator>();
        _animated.AddComponent<csAnimationEventAction>();

        // No Start was sent and mNotifyObject is null. The event must still log nothing, and it
        // must not throw, since the stub's reflective call would pass the exception on.
        Assert.Empty(CaptureLog(() => _animated.SendMessage("AnimationEventAction")));
    }

    [Fact]
    public void AnimationFunction_ShowsTheBlackCoverUnderUI()
    {
        csEventTileMapBase _tileController = new GameObject("CoveredTileMap").AddComponent<csEventTileMapBase>();
        _tileController.mBlackCoverUnderUI = new GameObject("CoverUnderUI");
        // The cover starts inactive, so activeSelf turning true proves the event switched it on,
        // with no Start needed.
        _tileController.mBlackCoverUnderUI.SetActive(false);
        GameObject _animated = new GameObject("CoverAnimation");
        _animated.AddComponent<csAnimationFunction>().mTileController = _tileController;

        _animated.SendMessage("EnableBlackCoverUnderUI");

        Assert.True(_tileController.mBlackCoverUnderUI.activeSelf);
    }

    /// <summary>
    /// Builds a door tile the way the scene run does, with names suffixed by the key so doors from
    /// different tests stay apart. It then sends Start, which the tests below expect to settle
    /// mEventState from the saved key.
    /// </summary>
    private static csItemHaveEvent StartDoor(string _key, string _state, out Animator _doorAnimator)
    {
        // Created only once, since the scene outlives each test.
        if( GameObject.Find("PlayGameController") == null )
            new GameObject("PlayGameController").AddComponent<csGameInfoController>();
        GameObject _doorObject = new GameObject("Door" + _key);
        _doorAnimator = _doorObject.AddComponent<Animator>();
        GameObject _tile = new GameObject("DoorTile" + _key);
        csItemHaveEvent _door = _tile.AddComponent<csItemHaveEvent>();
        _door.mEventKey = _key;
        _door.mEventState = _state;
        _door.mNormalDoorObject = _doorObject;
        // Placed on the same object as csItemHaveEvent, because Listener fetches it with
        // GetComponent on its own object.
        _tile.AddComponent<csEventListener>();
        _tile.SendMessage("Start");
        return _door;
    }

    [Fact]
    public void DoorTile_WithoutItsKeySaved_StaysShutUntilItsKeyItemIsUsed()
    {
        Animator _doorAnimator;
        csItemHaveEvent _door = StartDoor("ITEM_IRON_KEY", "UNLOCK", out _doorAnimator);
        // UNLOCK was passed in, but with ITEM_IRON_KEY never saved, Start leaves the door locked.
        Assert.Equal("LOCK", _door.mEventState);

        _door.gameObject.SendMessage("EventFromPlayerAction");
        _door.gameObject.SendMessage("EventActionArrivedEvenTile");
        // A wooden key is not this door's mEventKey, so the state and the triggers stay as they
        // were.
        _door.ItemUseForEventTile("ITEM_WOODEN_KEY");
        Assert.Equal("LOCK", _door.mEventState);
        Assert.Empty(_doorAnimator.mTriggers);

        _door.ItemUseForEventTile("ITEM_IRON_KEY");
        Assert.Equal("UNLOCK", _door.mEventState);
        Assert.Equal(new[] { "open" }, _doorAnimator.mTriggers);
    }

    [Fact]
    public void DoorTile_WithItsKeySaved_StartsUnlocked_AndOpensOnActionAndArrival()
    {
        csPlayerSecure.GetInstance().SetString("ITEM_BRASS_KEY", "1");
        Animator _doorAnimator;
        csItemHaveEvent _door = StartDoor("ITEM_BRASS_KEY", "LOCK", out _doorAnimator);
        Assert.Equal("UNLOCK", _door.mEventState);

        _door.gameObject.SendMessage("EventFromPlayerAction");
        _door.gameObject.SendMessage("EventActionArrivedEvenTile");
        Assert.Equal(new[] { "open", "open" }, _doorAnimator.mTriggers);
    }

    [Fact]
    public void DoorTile_WithDefaultKey_KeepsItsOwnState()
    {
        Animator _doorAnimator;
        Assert.Equal("UNLOCK", StartDoor("default", "UNLOCK", out _doorAnimator).mEventState);
    }

    [Fact]
    public void MainMessageSet_SwitchesOffOnlyTheOptionsSavedAsN()
    {
        // Saved N, Y, N. The buttons map in order to BGM, effect and vibration, so only the first
        // and third get OffDefault.
        csPlayerSecure.GetInstance().SetString("BGM_AudioOption", "N");
        csPlayerSecure.GetInstance().SetString("Effect_AudioOption", "Y");
        csPlayerSecure.GetInstance().SetString("VibrationOption", "N");
        GameObject _popup = new GameObject("OptionsMessage");
        csMainMessageSet _messageSet = _popup.AddComponent<csMainMessageSet>();
        for (int i = 0; i < 3; i++)
        {
            GameObject _button = new GameObject("OptionButton" + i);
            _button.AddComponent<Animator>();
            _messageSet.mButtonObject.Add(_button);
        }

        _popup.SendMessage("Setting");

        Assert.Equal(new[] { "OffDefault" }, _messageSet.mButtonObject[0].GetComponent<Animator>().mTriggers);
        Assert.Empty(_messageSet.mButtonObject[1].GetComponent<Animator>().mTriggers);
        Assert.Equal(new[] { "OffDefault" }, _messageSet.mButtonObject[2].GetComponent<Animator>().mTriggers);
    }

    [Fact]
    public void PlayerSecure_SavesEncrypted_AndReadsBack()
    {
        csPlayerSecure.GetInstance().SetString("SECURE_SCORE", "12345");

        Assert.Equal("12345", csPlayerSecure.GetInstance().GetString("SECURE_SCORE"));
        // The raw PlayerPrefs text must not contain the plain value, so the store has to keep it
        // in some other form.
        Assert.DoesNotContain("12345", PlayerPrefs.GetString("SECURE_SCORE"));
        Assert.Equal(string.Empty, csPlayerSecure.GetInstance().GetString("SECURE_NEVER_SAVED"));
    }
}
