/*
 * Exercises the game's library code in a freshly loaded scene: panel show and hide animations and
 * anchors, cross-promotion fetches against a local ad server, ad SDK calls read back from the
 * engine log, language-change notice, entry-point event routing and the per-object alarm timer.
 * Most steps go through Program.Run and Program.Call, which parse command strings such as "wait
 * 0.25" or "call <expression>". Game time only moves forward inside those wait commands, so every
 * timing check is a count of waits. Tests that change static settings (ad ids, current entry,
 * screen dpi, time scale, event handlers) set them at their start or put them back before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyreVik.Ads;
using SyreVik.CrossPromotion;
using SyreVik.Framework;
using SyreVik.Framework.UI;
using SyreVik.Localization;
using SyreVik.Util;
using UnityEngine;
using Xunit;
using FrameworkUI = SyreVik.Framework.UIManager;

/// <summary>
/// The library jobs L1-L6 (through the start's "call" command where it reaches them), then the
/// rules they rest on. Each test starts the game scene afresh, as the start does.
/// </summary>
public class LibraryJobTests
{
    /// <summary>
    /// Expression prefixes for the start's call command; the member call is appended as text, e.g.
    /// Ui + ".IsPanelOpen(\"UIAdBoard\")" builds a full call expression.
    /// </summary>
    private const string Ui = "SyreVik.Framework.GameManager.GetFramework<SyreVik.Framework.UIManager>()";
    private const string Cross = "SyreVik.CrossPromotion.WelviraCrossPromotion.";
    private const string Ads = "SyreVik.Ads.IMobileAdsHelper.";

    /// <summary>
    /// xUnit builds a new instance for every test method, so this reload runs once before each
    /// test.
    /// </summary>
    public LibraryJobTests()
    {
        Start.Game();
    }

    /// <summary>
    /// Looked up on every access rather than stored, so it always follows the manager of the scene
    /// the constructor just loaded.
    /// </summary>
    private static FrameworkUI Manager
    {
        get { return SyreVik.Framework.GameManager.GetFramework<FrameworkUI>(); }
    }

    /// <summary>
    /// The bare ad item is only panel data for ShowPanel; its Data is whatever AddComponent leaves
    /// in it.
    /// </summary>
    private static AdItem NewAd(string name)
    {
        return new GameObject(name).AddComponent<AdItem>();
    }

    private static Transform Target(UIBasePanel panel)
    {
        return panel.AnimationTarget.transform;
    }

    private static void AssertNear(float expected, float actual)
    {
        // Tolerance is ±0.01, e.g. expected 650 accepts any x from 649.99 to 650.01.
        Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
    }

    /// <summary>Shown ad under the panel's animation target.</summary>
    private static string ShownAd(string panelName)
    {
        // GetComponentInChildren searches the panel and its descendants and by default skips
        // inactive objects, so a hidden or empty panel gives null.
        AdItem item = Manager.GetPanel(panelName).GetComponentInChildren<AdItem>();
        return item != null ? item.Data.BundleName : null;
    }

    // ---------------------------------------------------------------- L1 framework UI

    // The framework panels need an ad item as their data, which the start's call cannot hand in, so
    // they are shown here directly; the start's call checks and hides them.
    [Fact]
    public void L1_PanelSlidesInUnderItsTk2dAnchorAndSlidesOutToTheDisableZone()
    {
        UIBasePanel board = Manager.ShowPanel("UIAdBoard", UIAnchorName.CENTER, NewAd("Ad"));
        Transform anchor = board.transform.parent;
        Assert.Equal("AnchorCenter", anchor.name);
        Assert.Equal("tk2dCamera", anchor.parent.name);
        Assert.True((bool)Program.Call(Ui + ".IsPanelOpen(\"UIAdBoard\")"));
        // The target starts at x = 650. After 0.25 s it is somewhere between 100 and 550, a range
        // wide enough for easing. After 0.55 s it has reached 0, so the slide takes under 0.55 s.
        AssertNear(650, Target(board).localPosition.x);
        Program.Run("wait 0.25");
        Assert.InRange(Target(board).localPosition.x, 100, 550);
        Program.Run("wait 0.3");
        AssertNear(0, Target(board).localPosition.x);

        Program.Run("call " + Ui + ".HidePanel(\"UIAdBoard\")");
        Program.Run("wait 0.25");
        Assert.InRange(Target(board).localPosition.x, 100, 550);
        // The panel stays active while it is still sliding out.
        Assert.True(board.gameObject.activeSelf);
        Program.Run("wait 0.3");
        // Once the slide ends, the panel is closed and moved under DisableZone. Its target is put
        // back at 0, so the next show starts from the rest position.
        Assert.False((bool)Program.Call(Ui + ".IsPanelOpen(\"UIAdBoard\")"));
        Assert.Same(Manager.DisableZone, board.transform.parent);
        AssertNear(0, Target(board).localPosition.x);

        // A destroyed panel is made afresh and kept; a name with no prefab gives null.
        UnityEngine.Object.Destroy(board.gameObject);
        // Unity's Destroy takes effect at the end of the frame, so the wait lets the panel really
        // go before GetPanel is asked for it.
        Program.Run("wait 0.1");
        UIBasePanel again = Manager.GetPanel("UIAdBoard");
        Assert.Same(again, Manager.GetPanel("UIAdBoard"));
        Assert.Null(Program.Call(Ui + ".ShowPanel(\"NoSuchPanel\", \"AnchorCenter\")"));
        // This line has no assertion, so it only requires that the command completes without
        // throwing.
        Program.Run("call RunForMoney.UIManager.Instance.ShowPanel(\"NoSuchPanel\", \"AnchorCenter\")");
    }

    [Fact]
    public void L1_GrowThenAutoHideShrinksAfterTheShowingTime()
    {
        UIBasePanel panel = Manager.ShowPanel("LoginAdPanel", UIAnchorName.CENTER, NewAd("Ad"));
        Vector3 rest = new Vector3(1, 1, 1);
        // The scale starts at 0.3, is between 0.4 and 0.9 after 0.25 s, and is exactly 1 after
        // 0.55 s.
        AssertNear(0.3f, Target(panel).localScale.x);
        Program.Run("wait 0.25");
        Assert.InRange(Target(panel).localScale.x, 0.4f, 0.9f);
        Program.Run("wait 0.3");
        Assert.Equal(rest, Target(panel).localScale);

        // Auto hide starts 3 s (shown time) + 0.5 + 0.5 after Show, then shrinks for 0.5 s.
        Program.Run("wait 3.3");
        // Elapsed time is now 0.25 + 0.3 + 3.3 = 3.85 s, still before auto hide starts at 4.0 s,
        // so the scale is unchanged.
        Assert.Equal(rest, Target(panel).localScale);
        Program.Run("wait 0.45");
        // At 4.3 s the panel is 0.3 s into its 0.5 s shrink: partly scaled and still open.
        Assert.InRange(Target(panel).localScale.x, 0.1f, 0.9f);
        Assert.True(Manager.IsPanelOpen("LoginAdPanel"));
        Program.Run("wait 0.3");
        // At 4.6 s the shrink has ended at 4.5 s. The panel is closed, moved under DisableZone and
        // back at scale 1.
        Assert.False(Manager.IsPanelOpen("LoginAdPanel"));
        Assert.Same(Manager.DisableZone, panel.transform.parent);
        Assert.Equal(rest, Target(panel).localScale);
    }

    [Fact]
    public void L1_OtherSlidesStartAndEndOffScreenAndNoneActsAtOnce()
    {
        UIBasePanel board = Manager.GetPanel("UIAdBoard");
        // Each case holds a show type with its starting offset and a hide type with its end
        // offset. The SLIDE_IN_D start depends on Screen.height.
        var cases = new[] {
            (UIShowAnimationType.SLIDE_IN_L, new Vector3(-300, 0, 0), UIHideAnimationType.SLIDE_OUT_L, new Vector3(-650, 0, 0)),
            (UIShowAnimationType.SLIDE_IN_D, new Vector3(0, -(Screen.height + 300f), 0), UIHideAnimationType.SLIDE_OUT_D, new Vector3(0, -1200, 0)),
        };
        foreach (var (show, start, hide, end) in cases)
        {
            board.ShowAnimationType = show;
            board.HideAnimationType = hide;
            Manager.ShowPanel("UIAdBoard", UIAnchorName.CENTER, NewAd("Ad"));
            Assert.Equal(start, Target(board).localPosition);
            Program.Run("wait 0.25");
            // Halfway through the 0.5 s move the target is near half the offset, for both the
            // slide in and the slide out.
            Assert.Equal(start * 0.5f, Target(board).localPosition, new NearVector());
            Program.Run("wait 0.3");
            Assert.Equal(Vector3.zero, Target(board).localPosition);
            Manager.HidePanel("UIAdBoard");
            Program.Run("wait 0.25");
            Assert.Equal(end * 0.5f, Target(board).localPosition, new NearVector());
            Program.Run("wait 0.3");
            Assert.False(board.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, Target(board).localPosition);
        }

        // No animation: shown and parked at once.
        board.ShowAnimationType = UIShowAnimationType.NONE;
        board.HideAnimationType = UIHideAnimationType.NONE;
        // With NONE for both, showing puts the target at rest at once and hiding parks it at once,
        // with no wait in between.
        Manager.ShowPanel("UIAdBoard", UIAnchorName.TOP, NewAd("Ad"));
        Assert.Equal(Vector3.zero, Target(board).localPosition);
        Assert.Equal("AnchorTop", board.transform.parent.name);
        Manager.HidePanel("UIAdBoard");
        Assert.False(board.gameObject.activeSelf);
        Assert.Same(Manager.DisableZone, board.transform.parent);
    }

    private class NearVector : IEqualityComparer<Vector3>
    {
        /// <summary>
        /// The allowed distance grows with the expected vector: for (-325, 0, 0) it is 32.5 units,
        /// and near zero it is 0.1.
        /// </summary>
        public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.1f * Math.Max(1f, a.magnitude); }
        /// <summary>
        /// A constant hash keeps any hash-based comparison from separating vectors that Equals
        /// treats as near.
        /// </summary>
        public int GetHashCode(Vector3 v) { return 0; }
    }

    [Fact]
    public void L1_AnchorsAreMadeOnceUnderTk2dCameraWithThePointOfTheirName()
    {
        // Each anchor name maps to its expected point. "Elsewhere" is not an anchor name and
        // checks the MiddleCenter fallback.
        var points = new Dictionary<string, tk2dBaseSprite.Anchor> {
            { "AnchorBottom", tk2dBaseSprite.Anchor.LowerCenter }, { "AnchorBottomLeft", tk2dBaseSprite.Anchor.LowerLeft },
            { "AnchorBottomRight", tk2dBaseSprite.Anchor.LowerRight }, { "AnchorCenter", tk2dBaseSprite.Anchor.MiddleCenter },
            { "AnchorCenterLeft", tk2dBaseSprite.Anchor.MiddleLeft }, { "AnchorCenterRight", tk2dBaseSprite.Anchor.MiddleRight },
            { "AnchorTop", tk2dBaseSprite.Anchor.UpperCenter }, { "AnchorTopLeft", tk2dBaseSprite.Anchor.UpperLeft },
            { "AnchorTopRight", tk2dBaseSprite.Anchor.UpperRight }, { "Elsewhere", tk2dBaseSprite.Anchor.MiddleCenter },
        };
        foreach (KeyValuePair<string, tk2dBaseSprite.Anchor> point in points)
        {
            Transform anchor = Manager.GetAnchor(point.Key);
            tk2dCameraAnchor cameraAnchor = anchor.GetComponent<tk2dCameraAnchor>();
            Assert.Equal(point.Value, cameraAnchor.AnchorPoint);
            Assert.Equal("tk2dCamera", cameraAnchor.AnchorCamera.name);
            Assert.Same(cameraAnchor.AnchorCamera.transform, anchor.parent);
            // A second lookup returns the same transform, so each anchor is made only once.
            Assert.Same(anchor, Manager.GetAnchor(point.Key));
        }
    }

    // ---------------------------------------------------------------- L2 cross promotion

    private static void WithAdServer(Action body)
    {
        // The server serves its files from the test output folder. Reports are cleared after it
        // starts so that only this body's reports are checked.
        Program.StartAdServer(AppContext.BaseDirectory);
        Program.AdServer.Reports.Clear();
        try
        {
            body();
        }
        finally
        {
            // Stopping in finally keeps a failing body from leaving the server running for the
            // next test.
            Program.AdServer.Stop();
        }
    }

    [Fact]
    public void L2_LoginAdAndAdListFromTheServerShownAndReported()
    {
        WithAdServer(() =>
        {
            // No callback is passed. The 0.1 s wait lets the reply arrive before the login bundle
            // is loaded.
            Program.Run("call " + Cross + "GetLoginSetting(\"RunForMoney\", null)");
            Program.Run("wait 0.1");
            Program.Run("call " + Cross + "LoadLoginADAssetBundle()");
            Assert.True(Manager.IsPanelOpen("LoginAdPanel"));
            Assert.Equal("LoginAd", ShownAd("LoginAdPanel"));

            // The static flag is cleared first, so the checks around the wait show that it is set
            // only when the reply comes in, not when the request is made.
            WelviraCrossPromotion.sIsAdListGet = false;
            Program.Run("call " + Cross + "RequestAdList(\"RunForMoney\")");
            Assert.False(WelviraCrossPromotion.sIsAdListGet);
            Program.Run("wait 0.1");
            Assert.True(WelviraCrossPromotion.sIsAdListGet);
            Program.Run("call " + Cross + "RequestNextAd()");
            Assert.True(Manager.IsPanelOpen("UIAdBoard"));
            Assert.Contains(ShownAd("UIAdBoard"), new[] { "AdA", "AdB" });

            WelviraCrossPromotion.SendCrossShow(new CrossEvent { App = "RunForMoney", BundleName = "AdA" });
            WelviraCrossPromotion.SendCrossEvent(new CrossEvent { App = "RunForMoney", BundleName = "AdA", Event = "click" });
            Program.Run("wait 0.1");
            // Each report starts with the handler name and carries the sent event as JSON text.
            Assert.Contains(Program.AdServer.Reports, r => r.StartsWith("AdHandler.OnCrossShow") && r.Contains("\"BundleName\":\"AdA\""));
            Assert.Contains(Program.AdServer.Reports, r => r.StartsWith("AdHandler.OnCrossEvent") && r.Contains("\"Event\":\"click\""));
        });
    }

    [Fact]
    public void L2_NextAdTakesEachAdInTurnAndWrapsReplacingTheShownOne()
    {
        WithAdServer(() =>
        {
            AdDataSetting list = null;
            int received = 0;
            // Counts how many times the static list event fires. It is unsubscribed in finally so
            // that later tests cannot fire it.
            Action onList = () => received++;
            WelviraCrossPromotion.OnAdListReceived += onList;
            try
            {
                WelviraCrossPromotion.RequestAdList("RunForMoney", s => list = s);
                Program.Run("wait 0.1");
            }
            finally
            {
                WelviraCrossPromotion.OnAdListReceived -= onList;
            }
            Assert.Equal(1, received);
            Assert.Equal(new[] { 0, 1 }, list.m_PlayListOrder);
            Assert.Equal(new[] { 1, 2 }, list.m_AdList.Select(a => a.Version));

            var shown = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                // Three requests against a two-ad list cover both ads and then the wrap back to
                // the first.
                Program.Run("call " + Cross + "RequestNextAd()");
                shown.Add(ShownAd("UIAdBoard"));
                Program.Run("wait 0.1");
                // Exactly one ad item stays under the board, so each new ad replaces the one shown
                // before it.
                Assert.Single(Manager.GetPanel("UIAdBoard").GetComponentsInChildren<AdItem>());
            }
            // The first two ads shown are AdA and AdB in either order, and the third repeats the
            // first.
            Assert.Equal(new[] { "AdA", "AdB" }, shown.Take(2).OrderBy(s => s));
            Assert.Equal(shown[0], shown[2]);
        });
    }

    [Fact]
    public void L2_ServerDownKeepsThePreviousSettingsAndAnswersAnError()
    {
        AdDataSetting login = null, list = null;
        WithAdServer(() =>
        {
            WelviraCrossPromotion.GetLoginSetting("RunForMoney", s => login = s);
            WelviraCrossPromotion.RequestAdList("RunForMoney", s => list = s);
            Program.Run("wait 0.1");
        });
        Assert.NotNull(login);
        Assert.NotNull(list);

        AdDataSetting loginAfter = null, listAfter = null;
        WelviraCrossPromotion.GetLoginSetting("RunForMoney", s => loginAfter = s);
        WelviraCrossPromotion.RequestAdList("RunForMoney", s => listAfter = s);
        WWWError error = null;
        // reply starts as a non-null object, and error.ID would throw if error were still null.
        // The two assertions below therefore prove that the callback ran and cleared reply.
        SimpleJson.JsonObject reply = new SimpleJson.JsonObject();
        SyreVik.Framework.GameManager.GetFramework<WWWManager>().Request("AdHandler.GetAdSetting", new SimpleJson.JsonObject(), (e, r) => { error = e; reply = r; });
        Program.Run("wait 0.1");
        // With no server, the callbacks receive the very objects from the earlier fetch.
        Assert.Same(login, loginAfter);
        Assert.Same(list, listAfter);
        Assert.Equal(WWWError.WWW_ERROR, error.ID);
        Assert.Null(reply);

        // Bundles that cannot be loaded show nothing.
        Program.Run("call " + Cross + "LoadLoginADAssetBundle()");
        Program.Run("call " + Cross + "RequestNextAd()");
        Assert.False(Manager.IsPanelOpen("LoginAdPanel"));
        Assert.False(Manager.IsPanelOpen("UIAdBoard"));
    }

    // ---------------------------------------------------------------- L3 ads

    private static void AdSettings(string wall, string icon, string banner)
    {
        IMobileSettings.AndroidPublisherId = "pub";
        IMobileSettings.AndroidMediaId = "media";
        IMobileSettings.AndroidWallSpotId = wall;
        IMobileSettings.AndroidIconSpotId = icon;
        IMobileSettings.AndroidBannerSpotId = banner;
        // Cleared to 0 along with the log. The icon test relies on this: before any ShowIconAd,
        // SetAdVisible(ICON) sends nothing.
        IMobileAdsHelper.sIconAdViewId = 0;
        Start.Log.Clear();
    }

    private static List<string> SdkLog()
    {
        // Substring(25) drops the 25-character plugin class prefix and its dot, leaving entries
        // such as "start(wall)".
        return Start.Log.Where(l => l.StartsWith("IMobileSdkAdsUnityPlugin.")).Select(l => l.Substring(25)).ToList();
    }

    [Fact]
    public void L3_InitThenFullScreenIconBannerVisibilityAndDp()
    {
        AdSettings("wall", "icon", "banner");
        Program.Run("call " + Ads + "Init()");
        // Each spot is registered and then started, in the order wall, icon, banner. The
        // full-screen spot uses a different register call from the two inline spots.
        Assert.Equal(new[] {
            "registerFullScreen(pub, media, wall)", "start(wall)",
            "registerInline(pub, media, icon)", "start(icon)",
            "registerInline(pub, media, banner)", "start(banner)" }, SdkLog());

        Start.Log.Clear();
        Program.Run("call " + Ads + "ShowFullScreenAd()");
        // The returned view id appears in the log line for the icon show and is the target of the
        // later setVisibility call.
        int id = (int)Program.Call(Ads + "ShowIconAd(10, 20)");
        Program.Run("call " + Ads + "ShowBanner()");
        Program.Run("call " + Ads + "SetAdVisible(ICON, false)");
        List<string> log = SdkLog();
        Assert.Equal("show(wall)", log[0]);
        Assert.StartsWith("show(icon, Inline, 10, 20, iconTitleEnable True,", log[1]);
        Assert.EndsWith("-> view " + id, log[1]);
        Assert.StartsWith("show(banner, Icon, Center, Bottom, True)", log[2]);
        Assert.Equal("setVisibility(" + id + ", False)", log[3]);
        Assert.Equal(4, log.Count);
        Assert.Equal(50, (int)Program.Call(Ads + "PixelToDp(100)"));
    }

    [Fact]
    public void L3_InitRegistersOnlySpotsThatHaveIds()
    {
        foreach (string only in new[] { "wall", "icon", "banner" })
        {
            // Each pass sets exactly one spot id and leaves the other two empty. Init must then
            // log just the register and start for that spot.
            AdSettings(only == "wall" ? "W" : "", only == "icon" ? "I" : "", only == "banner" ? "B" : "");
            IMobileAdsHelper.Init();
            // The id is the capital first letter of the spot, e.g. "wall" gives "W".
            string spot = only.Substring(0, 1).ToUpper();
            string register = only == "wall" ? "registerFullScreen" : "registerInline";
            Assert.Equal(new[] { register + "(pub, media, " + spot + ")", "start(" + spot + ")" }, SdkLog());
        }
    }

    [Fact]
    public void L3_IconAdReusesItsViewAndVisibilityWaitsForIt()
    {
        AdSettings("wall", "icon", "banner");
        // No icon view exists yet, so setting its visibility sends nothing to the SDK.
        IMobileAdsHelper.SetAdVisible(IMobileAdsHelper.AdType.ICON, true);
        Assert.Empty(SdkLog());

        int id = IMobileAdsHelper.ShowIconAd(0, 0, false);
        Assert.Contains("iconTitleEnable False", SdkLog().Single());
        Start.Log.Clear();
        // A second ShowIconAd returns the same view and only makes it visible again, without a new
        // show.
        Assert.Equal(id, IMobileAdsHelper.ShowIconAd(50, 60));
        Assert.Equal(new[] { "setVisibility(" + id + ", True)" }, SdkLog());

        Start.Log.Clear();
        IMobileAdsHelper.SetAdVisible(IMobileAdsHelper.AdType.WALL, false);
        Assert.Empty(SdkLog());

        // ShowIconAdNew always makes a new view. Later ICON visibility calls then act on that
        // newer view.
        int newer = IMobileAdsHelper.ShowIconAdNew(0, 0, 4);
        Assert.NotEqual(id, newer);
        Assert.Contains("iconNumber 4", SdkLog().Single());
        Start.Log.Clear();
        IMobileAdsHelper.SetAdVisible(IMobileAdsHelper.AdType.ICON, false);
        Assert.Equal(new[] { "setVisibility(" + newer + ", False)" }, SdkLog());
    }

    [Fact]
    public void L3_PixelToDpTakesUnknownDpiAs160()
    {
        float dpi = Screen.dpi;
        try
        {
            // Screen.dpi is shared engine state, so it is restored in finally. At dpi 0, 100 px
            // stays 100 dp, which is dp = px * 160 / dpi with 160 as the dpi.
            Screen.dpi = 0;
            Assert.Equal(100, IMobileAdsHelper.PixelToDp(100));
        }
        finally
        {
            Screen.dpi = dpi;
        }
    }

    // ---------------------------------------------------------------- L4 localization

    [Fact]
    public void L4_LanguageChangeReachesEveryLiveLocalizeObjectOnly()
    {
        var told = new Dictionary<string, int>();
        var objects = new List<WelviraLocalizeObject>();
        foreach (string name in new[] { "a", "b", "c", "gone" })
        {
            WelviraLocalizeObject o = new GameObject(name).AddComponent<WelviraLocalizeObject>();
            told[name] = 0;
            // Since C# 5, foreach gives each pass its own name variable, so each callback counts
            // its own object.
            o.OnLanguageChangedCB = () => told[name]++;
            objects.Add(o);
        }
        // One listener leaves while being told; the rest are still told.
        objects[1].OnLanguageChangedCB = () => { told["b"]++; WelviraLocalization.instance.RemoveListener(objects[1]); };
        UnityEngine.Object.Destroy(objects[3].gameObject);
        // Lets the destroyed "gone" object actually disappear before the language changes.
        Program.Run("wait 0.1");

        Program.Run("call SyreVik.Localization.WelviraLocalization.instance.set_currentLanguage(\"Japanese\")");
        Assert.Equal("Japanese", WelviraLocalization.instance.currentLanguage);
        // told.Values is read in the order a, b, c, gone, because the dictionary keeps insertion
        // order when nothing is removed. b counted once and left while it was being told, so the
        // switch back to English reaches only a and c.
        Assert.Equal(new[] { 1, 1, 1, 0 }, told.Values);
        WelviraLocalization.instance.currentLanguage = WelviraLanguageKey.ENGLISH;
        Assert.Equal(new[] { 2, 1, 2, 0 }, told.Values);
    }

    // ---------------------------------------------------------------- L5 entry point

    private class RecordingEntry : BaseEntryPoint
    {
        public readonly List<string> Events = new List<string>();

        public override void HandleEvent(EntryEvent eventEnum, object data)
        {
            // Null data formats as an empty string, so GAME_END with null records as "GAME_END ".
            Events.Add(eventEnum + " " + data);
        }
    }

    [Fact]
    public void L5_EventsReachTheCurrentEntryPointAndNoneWhenUnset()
    {
        RecordingEntry first = new RecordingEntry(), second = new RecordingEntry();
        try
        {
            EntryPointHelper.SetCurrentEntry(first);
            Program.Run("call SyreVik.Framework.EntryPointHelper.SendEvent(GAME_START, \"stage1\")");
            EntryPointHelper.SetCurrentEntry(second);
            Program.Run("call SyreVik.Framework.EntryPointHelper.SendEvent(GAME_END, null)");
            EntryPointHelper.SetCurrentEntry(null);
            // With no current entry this event goes to neither recorder.
            Program.Run("call SyreVik.Framework.EntryPointHelper.SendEvent(GAME_END, \"lost\")");
        }
        finally
        {
            // The current entry is static, so it is cleared even if a step above throws.
            EntryPointHelper.SetCurrentEntry(null);
        }
        Assert.Equal(new[] { "GAME_START stage1" }, first.Events);
        Assert.Equal(new[] { "GAME_END " }, second.Events);
    }

    // ---------------------------------------------------------------- L6 timer

    [Fact]
    public void L6_OneShotTimerTicksWithElapsedAndTotalOnGameTime()
    {
        GameObject owner = new GameObject("Owner");
        int fired = 0;
        var ticks = new List<(float, float)>();
        // The tick callback gets elapsed and total time. The fire callback runs once the 1 s
        // duration is reached.
        AlarmTimer.GetTimer(owner).StartTimer(1f, () => fired++, (t, total) => ticks.Add((t, total)));
        Program.Run("wait 0.9");
        Assert.Equal(0, fired);
        Assert.True(ticks.Count >= 40, "ticks " + ticks.Count);
        Assert.All(ticks, t => Assert.Equal(1f, t.Item2));
        // Comparing the list with a sorted copy shows that the elapsed values never go down.
        Assert.Equal(ticks.Select(t => t.Item1).OrderBy(t => t), ticks.Select(t => t.Item1));
        AssertNear(0.9f, ticks.Last().Item1);
        // Elapsed time is now 1.1 s, past the 1 s duration, so the timer has fired.
        Program.Run("wait 0.2");
        Assert.Equal(1, fired);
        int count = ticks.Count;
        Program.Run("wait 2");
        Assert.Equal(1, fired);
        // After firing, the one-shot timer neither ticks nor fires again.
        Assert.Equal(count, ticks.Count);
    }

    [Fact]
    public void L6_RestartReplacesStopCancelsAndPausedTimeHoldsIt()
    {
        GameObject owner = new GameObject("Owner");
        var fired = new List<string>();
        AlarmTimer.GetTimer(owner).StartTimer(1f, () => fired.Add("first"));
        Program.Run("wait 0.5");
        // The restart at 0.5 s replaces the first timer, making the second due at 1.5 s. At 1.2 s
        // nothing has fired, even though the first would have been due at 1.0 s.
        AlarmTimer.GetTimer(owner).StartTimer(1f, () => fired.Add("second"));
        Program.Run("wait 0.7");
        Assert.Empty(fired);
        Program.Run("wait 0.4");
        Assert.Equal(new[] { "second" }, fired);

        AlarmTimer.GetTimer(owner).StartTimer(0.5f, () => fired.Add("stopped"));
        // Stopping right after a start cancels that timer before it fires.
        AlarmTimer.GetTimer(owner).StopTimer();
        Program.Run("wait 1");
        Assert.Equal(new[] { "second" }, fired);

        int ticks = 0;
        AlarmTimer.GetTimer(owner).StartTimer(0.5f, () => fired.Add("paused"), (t, total) => ticks++);
        // With time scale 0, game time stands still for the 2 s wait, so there are no ticks. After
        // the scale is reset, 0.6 s covers the 0.5 s duration.
        Time.timeScale = 0;
        Program.Run("wait 2");
        Assert.Equal(0, ticks);
        Time.timeScale = 1;
        Program.Run("wait 0.6");
        Assert.Equal(new[] { "second", "paused" }, fired);
    }
}
