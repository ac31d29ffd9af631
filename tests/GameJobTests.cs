/*
 * Scenario tests drive the game end to end. Each test builds a stage through a Start helper, then
 * passes scripted input and waits as strings to Start.Do. It then checks GameManager state, maze
 * and character fields, open UI panels, saved PlayerData, and the Start.Log lines that record
 * audio, device and platform calls. Checks go through the shared singletons GameManager.Instance
 * and UIManager.Instance. Waits add up in order, so each assertion depends on the total game time
 * the earlier steps have run.
 */
using System.Linq;
using RunForMoney;
using UnityEngine;
using Xunit;

/// <summary>One test per game job (G1-G12), each through the start: Program.Load builds the scene, Program.Run sends input.</summary>
public class GameJobTests
{
    private static bool Open(string panel)
    {
        // Asks the shared UI manager whether a panel with this name is open, so every test reads
        // the scene its own setup built.
        return RunForMoney.UIManager.Instance.IsPanelOpen(panel);
    }

    /// <summary>
    /// Runs once per stage and control setting pair. The start node differs per stage, and each
    /// control setting must open its own control panel.
    /// </summary>
    [Theory]
    [InlineData(2, StageInfo.ControlSetting.BUTTON, "PanelMazeControlOld", 105)]
    [InlineData(6, StageInfo.ControlSetting.STICK, "PanelMazeControlNew", 149)]
    public void G1_StageStartsWithMapPlayerAndPanels(int stage, StageInfo.ControlSetting control, string controlPanel, int startNode)
    {
        Start.Game(stage, control: control);
        GameManager gm = GameManager.Instance;
        Maze maze = gm.Maze;
        Assert.Equal(stage, maze.StageId);
        // Width times height nodes means the maze keeps one node per grid cell, blocked cells
        // included; node 0, the top-left corner, is a wall.
        Assert.Equal(maze.MazeWidth * maze.MazeHeight, maze.Nodes.Count);
        Assert.True(maze.Nodes[0].IsBlocked);
        Assert.Equal(startNode, maze.StartNodeIndex);
        Assert.Equal(startNode, gm.Character.CurrentNodeIndex);
        Assert.Equal(maze.StartNode.Position, gm.Character.transform.position);
        Assert.Equal(MovableDirection.NORTH, gm.Character.Direction);
        // One spawn spot is expected per hunter the stage's static info lists.
        Assert.Equal(StageStaticInfoLoader.GetStageEnemyCountById(stage), maze.SpawnSpots.Count);
        foreach (string panel in new[] { "PanelInGameInfo", "PanelInGameInfoCenter", "PanelInGameInfoBottom", "PanelInGameInfoTopRight", controlPanel })
        {
            Assert.True(Open(panel), panel);
        }
        // Only the chosen control panel may be open; the other layout must stay closed.
        Assert.False(Open(controlPanel == "PanelMazeControlOld" ? "PanelMazeControlNew" : "PanelMazeControlOld"));
    }

    [Fact]
    public void G2_FirstPlayTutorialThenCountdownThenRound_MapOnlyBeforePlay()
    {
        // With tutorials unread, the round opens on the tutorial page with the game paused and the
        // full 03:00 clock still showing.
        Start.Game(tutorialsRead: false);
        // Page 2 would pause the round as the hunters come out (G5).
        PlayerPrefs.SetInt("PAGE_IS_READ2", 1);
        GameManager gm = GameManager.Instance;
        Assert.True(Open("TutorialPage"));
        Assert.Equal(GameManager.GameState.PAUSE, gm.State);
        Assert.Equal("03:00", Object.FindObjectOfType<GameInfoPanel>().transform.FindChild("Timer").GetComponent<UILabel>().text);
        // After closing, 1.6 s into the pre-game countdown the sprite for 10 is shown and the one
        // for 9 is not yet.
        Start.Do("click TutorialClose", "wait 1.6");
        Assert.False(Open("TutorialPage"));
        Assert.Equal(GameManager.GameState.PRE_GAME, gm.State);
        Assert.True(GameObject.Find("number10").GetComponent<UISprite>().enabled);
        Assert.False(GameObject.Find("number09").GetComponent<UISprite>().enabled);
        // Before play the map takes over the screen and hides the controls until MapResume.
        Start.Do("click Map Button");
        Assert.False(Open("PanelMazeControlOld"));
        Start.Do("click MapResume");
        Assert.True(Open("PanelMazeControlOld"));
        // Eleven more seconds run the countdown out. After that the counter object is gone and the
        // map no longer hides the control panel.
        Start.Do("wait 11");
        Assert.Equal(GameManager.GameState.PLAYING, gm.State);
        Assert.Null(GameObject.Find("GameStartCounter"));
        Start.Do("click Map Button");
        Assert.True(Open("PanelMazeControlOld"));
    }

    [Fact]
    public void G3_TurnStepBlockedByWallsAndHoldStraightToWalk()
    {
        // Stage 1 starts at node 102 facing north. Each turn or step is given a second to finish.
        Character player = Start.Calm().Character;
        Start.Do("click Right Button", "wait 1");
        Assert.Equal(MovableDirection.EAST, player.Direction);
        // Facing east turns the compass needle to about 90 degrees.
        Assert.InRange(Object.FindObjectOfType<GameInfoPanelTopRight>().NorthArrow.transform.localEulerAngles.z, 89f, 91f);
        Start.Do("click Straight Button", "wait 1");
        // One step east from 102 lands on 103.
        Assert.Equal(103, player.CurrentNodeIndex);
        // Turning right again faces south, and node 114 below is closed, so Straight leaves the
        // player on 103.
        Start.Do("click Right Button", "wait 1", "click Straight Button", "wait 1");
        Assert.Equal(MovableDirection.SOUTH, player.Direction);
        Assert.Equal(103, player.CurrentNodeIndex);
        // Holding Straight keeps walking east along row 9 until the wall at 109, so the player
        // ends centred on 108, within 0.01 units.
        Start.Do("click Left Button", "wait 1", "press Straight Button", "wait 4", "release Straight Button");
        Assert.Equal(108, player.CurrentNodeIndex);
        Assert.True(Vector3.Distance(GameManager.Instance.Maze.Nodes[108].Position, player.transform.position) < 0.01f);
    }

    [Fact]
    public void G4_RushIsFasterForItsActiveTimeThen30sCooldown()
    {
        Character player = Start.Calm().Character;
        MazeControlPanel panel = Object.FindObjectOfType<MazeControlPanel>();
        // Rush is switched on before the step, so the move north from 102 to 91 finishes within
        // 0.3 s, where a normal step is given a full second.
        Start.Do("click Rush Button", "press Straight Button", "release Straight Button");
        Assert.True(player.IsRushing);
        Assert.True(player.transform.FindChild("speed_particle").gameObject.activeSelf);
        Start.Do("wait 0.3");
        Assert.False(player.IsMoving);
        Assert.Equal(91, player.CurrentNodeIndex);
        Start.Do("wait 0.7");
        // One second after the press the button is disabled and counts down from 29 of its 30
        // seconds.
        Assert.False(panel.RushButton.collider.enabled);
        Assert.Equal("Ready in 29s", panel.RushCooldownLabel.text);
        // About 5.2 s after the press the rush has ended.
        Start.Do("wait 4.2");
        Assert.False(player.IsRushing);
        // By about 30.2 s the cooldown is over: the button takes touches again and the label is
        // hidden.
        Start.Do("wait 25");
        Assert.True(panel.RushButton.collider.enabled);
        Assert.False(panel.RushCooldownLabel.gameObject.activeSelf);
    }

    [Fact]
    public void G5_HuntersLeaveTheBoxesInTurnWithCutSceneAndOneMoreEach30s()
    {
        // Stage 3 with tutorials unread: the first tutorial closes, and 12.8 s later the hunters
        // come out under a cut scene. The unread page 2 then pauses the round.
        Start.Game(stage: 3, tutorialsRead: false);
        GameManager gm = GameManager.Instance;
        Start.Do("click TutorialClose", "wait 12.8");
        Assert.True(Open("PanelCutScene"));
        Assert.True(Open("TutorialPage"));
        Assert.Equal(GameManager.GameState.PAUSE, gm.State);
        Start.Do("click TutorialClose", "wait 1");
        Assert.Equal(GameManager.GameState.PLAYING, gm.State);
        // The first two hunters stand on nodes 23 and 19 once the cut scene is done.
        Assert.Equal(new[] { 23, 19 }, gm.EnemyManager.Enemies.Select(h => h.CurrentNodeIndex));
        // Hunters cannot see a hiding player, so none catches him while the next wave comes.
        gm.Character.IsHiding = true;
        // About 31 s later a third hunter appears, back on node 23, the first spawn node.
        Start.Do("wait 31");
        Assert.Equal(3, gm.EnemyManager.Enemies.Count);
        Assert.Equal(23, gm.EnemyManager.Enemies[2].CurrentNodeIndex);
    }

    [Fact]
    public void G6_RewardPaidEachSecondWithStageExtraDoubledWhileChased()
    {
        // Stage 2 adds a stage extra to the base rate, giving 150 per second here.
        GameManager gm = Start.Calm(stage: 2);
        GameInfoPanel info = Object.FindObjectOfType<GameInfoPanel>();
        Start.Do("wait 2.5");
        // 450 is three payments of 150.
        Assert.Equal(450, gm.RewardManager.Reward);
        Assert.Equal("450", info.transform.FindChild("Reward").GetComponent<UILabel>().text);
        Assert.Equal("150", info.RewardPerSecondLabel.text);
        // A chase doubles the rate. One more second adds 300, so 450 becomes 750.
        gm.SendMessage(GameEvent.ENEMY_CHASING_ON);
        Start.Do("wait 1");
        Assert.Equal(750, gm.RewardManager.Reward);
        Assert.Equal("300", info.RewardPerSecondLabel.text);
    }

    [Fact]
    public void G7_ClockRunsDownTicksUnder30sThenWinPaysRewardAndBonus()
    {
        GameManager gm = Start.Calm();
        UILabel timer = Object.FindObjectOfType<GameInfoPanel>().transform.FindChild("Timer").GetComponent<UILabel>();
        // About 10.5 s off the 180 s clock leaves 169 s, shown as 02:49.
        Start.Do("wait 10.5");
        Assert.Equal("02:49", timer.text);
        // At 148.5 s there are still more than 30 s left, so no tick has played yet.
        Start.Do("wait 138");
        Assert.DoesNotContain("[audio] play clock_tick", Start.Log);
        // By 179.5 s the last 30 seconds have each played one tick, and the round has ended in a
        // win cut scene with the game paused.
        Start.Do("wait 31");
        Assert.Equal(30, Start.Log.Count(l => l == "[audio] play clock_tick"));
        Assert.Equal(GameManager.GameState.PAUSE, gm.State);
        Assert.Equal("YouWin", Object.FindObjectOfType<CutScenePanel>().CutSceneSprite.spriteName);
        Start.Do("wait 2.5");
        Assert.Equal(GameManager.GameState.STOP, gm.State);
        // Winning pays the collected reward plus a 100000 bonus into saved money.
        Assert.Equal(gm.RewardManager.Reward + 100000, PlayerData.Money);
    }

    [Fact]
    public void G8_IndicatorHiddenOnlyForAHunterCloseAheadAndInSight()
    {
        // The hunter at 91 stands straight ahead of the player at 102, who faces north, so its
        // indicator arrow is hidden.
        Enemy hunter = Start.Hunter(91, MovableDirection.NORTH);
        Transform indicators = Object.FindObjectOfType<GameInfoPanelCenter>().transform;
        Assert.Equal(1, indicators.childCount);
        Assert.False(indicators.GetChild(0).gameObject.activeSelf);
        // After a right turn the hunter is beside the player rather than ahead, so the arrow shows
        // again.
        Start.Do("click Right Button", "wait 0.2");
        Assert.Equal(91, hunter.CurrentNodeIndex);
        Assert.True(indicators.GetChild(0).gameObject.activeSelf);

        // Ahead and a little to the left (about 350 degrees) counts as ahead too.
        hunter = Start.Hunter(97, MovableDirection.EAST);
        // The indicator panel is looked up again after the second hunter setup, rather than
        // reusing the earlier transform.
        indicators = Object.FindObjectOfType<GameInfoPanelCenter>().transform;
        // Half a second: the turn is done and the idle hunter has not yet set off.
        Start.Do("click Right Button", "wait 0.5");
        Assert.Equal(97, hunter.CurrentNodeIndex);
        Assert.False(indicators.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void G9_PauseResumeHelpAndBack()
    {
        GameManager gm = Start.Calm();
        // Pausing sets the time scale to 0, so the wait after the click leaves elapsed time at
        // about one second.
        Start.Do("click PauseButton", "wait 1");
        Assert.Equal(GameManager.GameState.PAUSE, gm.State);
        Assert.True(Open("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.InRange(gm.TimeElapsed, 0.9f, 1.1f);
        Start.Do("click Resume");
        Assert.Equal(GameManager.GameState.PLAYING, gm.State);
        Assert.False(Open("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        // Help from the pause menu opens the tutorial with next and previous buttons. Back then
        // stops the round and loads stage select.
        Start.Do("click PauseButton", "click Help");
        Assert.True(Open("TutorialPage"));
        Assert.NotNull(GameObject.Find("TutorialNext"));
        Assert.NotNull(GameObject.Find("TutorialPrev"));
        Start.Do("click TutorialClose", "click Back");
        Assert.Equal(GameManager.GameState.STOP, gm.State);
        Assert.Equal("StageSelectScene", Application.loadedLevelName);
    }

    [Fact]
    public void G10_DefaultsTapjoyCurrencyAndUnlockingAStage()
    {
        Start.Game();
        // A fresh profile has no money and hide and rush levels of 1.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { PlayerData.Money, PlayerData.HideLevel, PlayerData.RushLevel });
        // The currency conversion call turns the string amount into the same amount of money.
        Start.Do("call TapjoyHelper.Instance.ConvertCurrencyToMoney(\"600000\")");
        Assert.Equal(600000, PlayerData.Money);
        Assert.False(StageInspector.IsUnlocked(2));
        // Unlocking stage 2 costs 500000, leaving 600000 - 500000 = 100000.
        Start.Do("call StageInspector.PayForUnlock(2)");
        Assert.True(StageInspector.IsUnlocked(2));
        Assert.Equal(100000, PlayerData.Money);
    }

    [Fact]
    public void G11_DebugOverlayButtons()
    {
        Start.Game();
        GameManager gm = GameManager.Instance;
        // Debug overlay buttons: Add Money sets the balance to 10000000, and delete prefs clears
        // both money and tutorial read flags.
        Start.Do("gui Add Money");
        Assert.Equal(10000000, PlayerData.Money);
        Start.Do("gui delete prefs");
        Assert.Equal(0, PlayerData.Money);
        Assert.False(TutorialPage.IsRead(1));
        // Each overlay button is expected to log exactly one platform call, in click order, with
        // the arguments shown.
        Start.Do("gui Show alert", "gui Sign in", "gui Submit score", "gui Show leaderboard");
        Assert.Equal(new[] {
            "[android] com.syrevik.Project3dMaze.Alert.showAlert(test, nononooon)",
            "[android] com.syrevik.Project3dMaze.GameServicesManager.signIn()",
            "[android] com.syrevik.Project3dMaze.GameServicesManager.submitScore(300000)",
            "[android] com.syrevik.Project3dMaze.GameServicesManager.showLeaderboard()"
        }, Start.Log.Where(l => l.StartsWith("[android]")));
        // The platform back key stops the round and returns to stage select.
        Start.Do("gui android back");
        Assert.Equal(GameManager.GameState.STOP, gm.State);
        Assert.Equal("StageSelectScene", Application.loadedLevelName);
    }

    [Fact]
    public void G12_MenuButtonsAndScreenHelpers()
    {
        Start.Game();
        Start.Do("click TvButton");
        TvPanel tv = Object.FindObjectOfType<TvPanel>();
        Assert.True(Open("TvPage"));
        Assert.Equal("Copyright", tv.TitleLabel.text);
        Assert.StartsWith("Maze Chase uses names", tv.DescLabel.text);
        // Each link click and the mail button log one URL open in order, and closing the panel
        // leaves it shut.
        Start.Do("click FujiTvLink", "click VideoLandLink", "click TvClose", "click MailButton");
        Assert.False(Open("TvPage"));
        Assert.Equal(new[] {
            "[device] open URL http://www.fujitv.co.jp/tosochu/index.html",
            "[device] open URL http://japan.videoland.com.tw/channel/1007a/",
            "[device] open URL mailto:support@example.com?subject=Comments"
        }, Start.Log.Where(l => l.StartsWith("[device]")));
        Assert.Null(GameObject.Find("TapjoyButton"));

        // The toggles behave as a single-choice group: after Toggle2 then Toggle3, only the third
        // stays checked and its id is the selection.
        Start.Do("click Toggle2", "click Toggle3");
        ToggleButtonGroup group = Object.FindObjectOfType<ToggleButtonGroup>();
        Assert.Equal(3, group.GetCurrentSelectedId());
        Assert.Equal(new[] { false, false, true }, group.mButtons.Select(b => b.isChecked));

        // Checks the camera's orthographic size to three decimal places, and that the game atlas
        // is swapped for its HD replacement.
        Assert.Equal(0.9975f, GameObject.Find("Camera").GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal("GameAtlasHD", GameObject.Find("GameAtlas").GetComponent<UIAtlas>().replacement.name);

        Start.Do("click BackButton");
        Assert.Equal("StageSelectScene", Application.loadedLevelName);
        // Reloading stage 1 and pressing the debug Start button changes to the demo scene within
        // 1.2 s.
        Program.Load(1, true, StageInfo.ControlSetting.BUTTON);
        Start.Do("gui Start", "wait 1.2");
        Assert.Equal("Demo (Change Scene)", Application.loadedLevelName);
    }
}
