using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class AdTests
{
    private static readonly string mServer = StartServer();

    private static string StartServer()
    {
        // Port 0 lets the OS pick a free loopback port. It is freed again so HttpListener can take
        // it.
        TcpListener _portFinder = new TcpListener(IPAddress.Loopback, 0);
        _portFinder.Start();
        int _port = ((IPEndPoint)_portFinder.LocalEndpoint).Port;
        _portFinder.Stop();
        AdServer.Start("http://127.0.0.1:" + _port + "/", Path.Combine(AppContext.BaseDirectory, "adlist.xml"));
        return "http://127.0.0.1:" + _port + "/ads/mapi/";
    }

    // A new library instance over an empty save store, pointed at the stand-in.
    private static csSolrofenLibManager NewAdLib(int _width = 480, int _height = 800)
    {
        PlayerPrefs.DeleteAll();
        // Nulling the singleton's field makes GetInstance build a new instance. The tests expect
        // that instance to start in LOADING with the language en.
        csSolrofenLibManager._instance = null;
        csSolrofenLibManager _adLib = csSolrofenLibManager.GetInstance();
        _adLib.mSolrofenADServer = mServer;
        Screen.width = _width;
        Screen.height = _height;
        return _adLib;
    }

    private static string[] Shown(string _log)
    {
        // Only the lines written by the popup controllers' SettingData contain " shows ", so all
        // other library logging is dropped.
        return Array.FindAll(_log.Split(Environment.NewLine), _line => _line.Contains(" shows "));
    }

    [Fact]
    public void LoadAdDataFromServer_KeepsEnabledAds_MarksThemUnseen_AndMovesToFullScreen()
    {
        csSolrofenLibManager _adLib = NewAdLib();
        Assert.Equal(csSolrofenLibManager.AD_RENDER_STATE.AD_RENDER_STATE_LOADING, _adLib.GetAdRenderState());

        _adLib.LoadAdDataFromServer();

        Assert.Equal(csSolrofenLibManager.AD_RENDER_STATE.AD_RENDER_STATE_CPM, _adLib.GetAdRenderState());
        csPlayerSecure _secure = csPlayerSecure.GetInstance();
        // Loading saves "false" under type_IsCalled_title only for the types an ad is enabled for:
        // Sky Tiles for cpm and Star Miner for mid. The other pairs read back empty.
        Assert.Equal("false", _secure.GetString("cpm_IsCalled_Sky Tiles"));
        Assert.Equal("false", _secure.GetString("mid_IsCalled_Star Miner"));
        Assert.Equal(string.Empty, _secure.GetString("cpm_IsCalled_Star Miner"));
        Assert.Equal(string.Empty, _secure.GetString("mid_IsCalled_Sky Tiles"));
        Assert.DoesNotContain("URL : ", GameTests.CaptureLog(_adLib.LoadAdDataFromServer));
    }

    [Fact]
    public void ShowSolrofenAd_ShowsFullScreenFirst_ThenEachDialogAdInOrder_ThenWraps()
    {
        csSolrofenLibManager _adLib = NewAdLib();
        _adLib.LoadAdDataFromServer();

        string _log = GameTests.CaptureLog(() =>
        {
            // Five shows give the full-screen ad, then the three dialog ads, and the fifth wraps
            // back to the first dialog ad.
            for (int i = 0; i < 5; i++)
                _adLib.ShowSolrofenAd();
        });

        Assert.Equal(new[] {
            "PopupSolrofenADFullAD_Port(Clone) shows Sky Tiles",
            "PopupSolrofenADDialog_Port(Clone) shows Star Miner",
            "PopupSolrofenADDialog_Port(Clone) shows Maze Door",
            "PopupSolrofenADDialog_Port(Clone) shows Cube Run",
            "PopupSolrofenADDialog_Port(Clone) shows Star Miner" }, Shown(_log));
    }

    [Fact]
    public void ShowSolrofenAd_OnAWideScreen_UsesTheLandscapePrefab()
    {
        // 800 wide by 480 high picks the _Land prefab. The logged name is the Resources path's
        // file name plus the stub's "(Clone)".
        csSolrofenLibManager _adLib = NewAdLib(800, 480);
        _adLib.LoadAdDataFromServer();

        Assert.Equal(new[] { "PopupSolrofenADFullAD_Land(Clone) shows Sky Tiles" }, Shown(GameTests.CaptureLog(_adLib.ShowSolrofenAd)));
    }

    [Fact]
    public void ShowSolrofenAd_BeforeTheListLoads_ShowsNothing_AndMovesToDialog()
    {
        csSolrofenLibManager _adLib = NewAdLib();

        Assert.Empty(Shown(GameTests.CaptureLog(_adLib.ShowSolrofenAd)));
        // The state moves on even with nothing loaded, so the first show after loading gives a
        // dialog rather than the full-screen ad.
        Assert.Equal(csSolrofenLibManager.AD_RENDER_STATE.AD_RENDER_STATE_MID, _adLib.GetAdRenderState());

        _adLib.LoadAdDataFromServer();
        Assert.Equal(new[] { "PopupSolrofenADDialog_Port(Clone) shows Star Miner" }, Shown(GameTests.CaptureLog(_adLib.ShowSolrofenAd)));
    }

    [Fact]
    public void ShowpopupSolrofenAdList_ShowsTheAdsEnabledForTheList()
    {
        csSolrofenLibManager _adLib = NewAdLib();
        _adLib.LoadAdDataFromServer();

        // Maze Door, which is shown as a dialog, is left out here, and the order differs from the
        // dialog order.
        Assert.Equal(new[] { "PopupSolrofenADList_Port(Clone) shows Star Miner, Sky Tiles, Cube Run" },
            Shown(GameTests.CaptureLog(_adLib.ShowpopupSolrofenAdList)));
    }

    [Fact]
    public void CheckStatusServer_ReportsCallAndClick_AndRunsTheClickActionAfterTheAnswer()
    {
        csSolrofenLibManager _adLib = NewAdLib();
        _adLib.SettingLanguage("ja");

        string _log = GameTests.CaptureLog(() =>
        {
            _adLib.CheckStatusServer_Call("3", "cpm");
            _adLib.CheckStatusServer_Click("2", "mid", () => Debug.Log("click action"));
        });

        Assert.Contains("state_call ad_pid=3 ad_type=cpm local=jp", _log);
        Assert.Contains("state_click ad_pid=2 ad_type=mid local=jp" + Environment.NewLine + "click action", _log);
    }

    /// <summary>
    /// Upper and lower case map alike, and an unmapped code such as fr falls back to en.
    /// </summary>
    [Theory]
    [InlineData("ko", "kr")]
    [InlineData("KO", "kr")]
    [InlineData("zh", "ch")]
    [InlineData("ZH", "ch")]
    [InlineData("ja", "jp")]
    [InlineData("JA", "jp")]
    [InlineData("fr", "en")]
    public void SettingLanguage_MapsTheLanguageCode(string _languageCode, string _expected)
    {
        csSolrofenLibManager _adLib = NewAdLib();
        Assert.Equal("en", _adLib.GetCurrentLocalLanguage());

        _adLib.SettingLanguage(_languageCode);

        Assert.Equal(_expected, _adLib.GetCurrentLocalLanguage());
    }
}
