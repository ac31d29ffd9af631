/*
 * Rule tests check stage 1's maze walkability and A* first step, hunter AI state changes, reward
 * rates, stage unlocking, skill timing, stick control, tutorial paging, minute alerts and restart.
 * Helpers read a hunter's AI state by reflection, step frames until a condition holds, and build
 * wait commands. Node numbers follow the map in the class summary: index is row times 11 plus
 * column, so 102 is row 9, column 3.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PathFinder;
using RunForMoney;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game jobs rest on. Stage 1's map (width 11), rows 5 to 9; the player starts at
/// node 102 ('@'), the 2x2 object 'A' blocks nodes 68, 69, 79 and 80:
///   row 5 "#.......#.#"  nodes 55-65
///   row 6 "#.AA.#$...#"  nodes 66-76
///   row 7 "#.AA.#.####"  nodes 77-87
///   row 8 "#....#....#"  nodes 88-98
///   row 9 "#..@......#"  nodes 99-109
/// </summary>
public class GameRuleTests
{
    private static AiStateEnum Ai(Enemy hunter)
    {
        // The current state is a private field of AiStateMachine, so it is read by reflection and
        // cast to AiState for its StateName.
        FieldInfo current = typeof(AiStateMachine).GetField("mCurrentState", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((AiState)current.GetValue(hunter.GetComponent<AiStateMachine>())).StateName;
    }

    /// <summary>Runs frames until done, at most 10 s.</summary>
    private static void Until(Func<bool> done)
    {
        // The condition is checked before each 0.03 s step, so a condition that already holds
        // costs no wait. After 300 steps the loop gives up quietly, and the caller's assertion
        // reports the failure.
        for (int frame = 0; frame < 300 && !done(); frame++)
        {
            Start.Do("wait 0.03");
        }
    }

    private static string Wait(float seconds)
    {
        // Invariant culture keeps the decimal point a dot, so 9.8 is never written as 9,8 on
        // comma-decimal systems.
        return "wait " + seconds.ToString(CultureInfo.InvariantCulture);
    }

    [Fact]
    public void Maze_WalkableOnlyIntoOpenNodesInsideTheGrid_NoWrapAcrossRows()
    {
        Start.Game();
        Maze maze = GameManager.Instance.Maze;
        int next;
        Assert.True(maze.IsWalkable(MovableDirection.NORTH, 102, out next));
        Assert.Equal(91, next);
        // 91 north is 80, part of the blocked object A. The neighbour index is still returned with
        // false.
        Assert.False(maze.IsWalkable(MovableDirection.NORTH, 91, out next));
        Assert.Equal(80, next);
        Assert.False(maze.IsWalkable(MovableDirection.SOUTH, 102, out next));
        Assert.Equal(113, next);
        // Node 72 is the '$' cell, which counts as open.
        Assert.True(maze.IsWalkable(MovableDirection.NORTH, 83, out next));
        Assert.Equal(72, next);
        // 98 is the last column, so east would wrap to 99 on the next row. -1 marks that there is
        // no neighbour instead.
        Assert.False(maze.IsWalkable(MovableDirection.EAST, 98, out next));
        Assert.Equal(-1, next);
        Assert.False(maze.IsWalkable(MovableDirection.WEST, 99, out next));
        Assert.Equal(-1, next);
        // Node 5 is in the top row and 115 in the bottom one, so stepping off the grid also gives
        // -1.
        Assert.False(maze.IsWalkable(MovableDirection.NORTH, 5, out next));
        Assert.Equal(-1, next);
        Assert.False(maze.IsWalkable(MovableDirection.SOUTH, 115, out next));
        Assert.Equal(-1, next);
    }

    [Fact]
    public void AStar_FirstStepOfAShortestPath_NoneWhenThereOrUnreachable()
    {
        Start.Game();
        Maze maze = GameManager.Instance.Maze;
        Assert.Equal(MovableDirection.NORTH, AStar.FindNextStepNode(maze, 102, 91));
        Assert.Equal(MovableDirection.SOUTH, AStar.FindNextStepNode(maze, 91, 102));
        Assert.Equal(MovableDirection.WEST, AStar.FindNextStepNode(maze, 102, 100));
        // Node 92 lies two west of 94, past the wall at column 5: the short way round starts south.
        Assert.Equal(MovableDirection.SOUTH, AStar.FindNextStepNode(maze, 94, 92));
        // DIRECTION_COUNT serves as "no step" when start equals goal or the goal, here blocked
        // node 80, cannot be reached.
        Assert.Equal(MovableDirection.DIRECTION_COUNT, AStar.FindNextStepNode(maze, 102, 102));
        Assert.Equal(MovableDirection.DIRECTION_COUNT, AStar.FindNextStepNode(maze, 102, 80));
    }

    [Fact]
    public void Ai_IdleHunterStartsWanderingAfterOneSecondUnseen()
    {
        GameManager gm = Start.Round();
        // Hunters only appear once the round has run a while, so frames are stepped until the
        // first one exists.
        Until(() => gm.EnemyManager.Enemies.Count > 0);
        float spawned = Time.time;
        Enemy hunter = gm.EnemyManager.Enemies[0];
        Start.Do("wait 0.9");
        Assert.Equal(AiStateEnum.IDLE, Ai(hunter));
        Until(() => Ai(hunter) != AiStateEnum.IDLE);
        Assert.Equal(AiStateEnum.WANDERING, Ai(hunter));
        // The switch from IDLE to WANDERING comes between 1.0 and 1.15 s after spawning.
        Assert.InRange(Time.time - spawned, 1.0f, 1.15f);
    }

    [Fact]
    public void Ai_HunterSeeingThePlayerChasesAndCatches_RoundLostWithoutPay()
    {
        // A hunter at 107 facing west looks along row 9 at the player on 102, so it starts chasing
        // at once, rushing and showing its warning.
        Enemy hunter = Start.Hunter(107, MovableDirection.WEST);
        GameManager gm = GameManager.Instance;
        Assert.Equal(AiStateEnum.CHASING, Ai(hunter));
        Assert.Equal(1, gm.EnemyManager.ChasingEnemyCount);
        Assert.True(hunter.IsRushing && hunter.WarningObj.activeSelf);
        Assert.Contains("[audio] play bgm_chasing (loop)", Start.Log);
        // Five nodes at rush speed close within 2.5 s. The catch pauses the round under the
        // arrested cut scene.
        Start.Do("wait 2.5");
        Assert.Equal(AiStateEnum.WAITING, Ai(hunter));
        Assert.Equal(GameManager.GameState.PAUSE, gm.State);
        Assert.Equal("arrested", UnityEngine.Object.FindObjectOfType<CutScenePanel>().CutSceneSprite.spriteName);
        Start.Do("wait 2");
        Assert.Equal(GameManager.GameState.STOP, gm.State);
        Assert.True(gm.RewardManager.Reward > 0);
        // A lost round keeps its reward count but pays nothing into saved money.
        Assert.Equal(0, PlayerData.Money);
    }

    [Fact]
    public void Ai_HidingEndsTheChase()
    {
        // For the female character the Rush button hides her, and a hidden player cannot be seen,
        // so the hunter drops to IDLE where it stands.
        Enemy hunter = Start.Hunter(107, MovableDirection.WEST, isMale: false);
        Start.Do("click Rush Button", "wait 1");
        Assert.Equal(AiStateEnum.IDLE, Ai(hunter));
        Assert.Equal(0, GameManager.Instance.EnemyManager.ChasingEnemyCount);
        Assert.Equal(107, hunter.CurrentNodeIndex);
    }

    [Fact]
    public void Ai_LostTargetHeadsForTheLastSeenNodeThenIdles()
    {
        Enemy hunter = Start.Hunter(107, MovableDirection.WEST, isMale: false);
        // She steps north out of the view cone before the chase's first second is over.
        Start.Do("click Straight Button", "wait 1");
        Assert.Equal(AiStateEnum.LOST_TARGET, Ai(hunter));
        // The hunter sets off for node 91.
        Assert.Equal(91, hunter.MovingTarget);
        // Hidden, she is not seen again on the way.
        Start.Do("click Rush Button");
        // Waits until the hunter leaves LOST_TARGET, then checks it went idle on node 91.
        Until(() => Ai(hunter) != AiStateEnum.LOST_TARGET);
        Assert.Equal(AiStateEnum.IDLE, Ai(hunter));
        Assert.Equal(91, hunter.CurrentNodeIndex);
    }

    [Fact]
    public void Ai_WaitingGoesIdleAfterFiveSeconds()
    {
        // In play a catch stops the round while the hunter waits, so the state runs here on its own,
        // with the game paused so the hunter's machine stays out of it.
        GameManager gm = Start.Round();
        Start.Do("wait 1");
        Enemy hunter = gm.EnemyManager.Enemies[0];
        gm.Pause();
        // The state object is built and driven by hand, entered as if coming from a chase.
        AiStateWaiting waiting = new AiStateWaiting(AiStateEnum.WAITING);
        waiting.OnEnter(hunter, AiStateEnum.CHASING);
        Start.Do("wait 4.9");
        // Still WAITING at 4.9 s, IDLE at 5.1 s, so the hold lasts five seconds.
        Assert.Equal(AiStateEnum.WAITING, waiting.OnUpdate(hunter));
        Start.Do("wait 0.2");
        Assert.Equal(AiStateEnum.IDLE, waiting.OnUpdate(hunter));
    }

    [Fact]
    public void Reward_BaseStepsFrom15sThenEvery30s_PastTheTableStays1000_DoubledOnceWhileChased()
    {
        GameManager gm = Start.Calm(stage: 4);
        RewardManager reward = gm.RewardManager;
        Start.Do("wait 13.5");
        // Stage 4 adds 200 to the base. The base is 100 at 13.5 s and 150 at 15.5 s after the
        // step.
        Assert.Equal(100 + 200, reward.RewardPerSecond);
        Start.Do("wait 2");
        Assert.Equal(150 + 200, reward.RewardPerSecond);
        // Two chase-on messages still double the rate only once: 2 × 350 = 700.
        gm.SendMessage(GameEvent.ENEMY_CHASING_ON);
        gm.SendMessage(GameEvent.ENEMY_CHASING_ON);
        Start.Do("wait 1");
        Assert.Equal(2 * (150 + 200), reward.RewardPerSecond);
        // Two chase-off messages bring it back to 350.
        gm.SendMessage(GameEvent.ENEMY_CHASING_OFF);
        gm.SendMessage(GameEvent.ENEMY_CHASING_OFF);
        Start.Do("wait 1");
        Assert.Equal(150 + 200, reward.RewardPerSecond);
        Start.Do("wait 240");
        // 240 s later the base has gone past the end of its table and stays at 1000, so the rate
        // is 1200.
        Assert.Equal(1000 + 200, reward.RewardPerSecond);
    }

    [Fact]
    public void Unlock_RefusedWithoutEnoughMoney_PriceTakenOnlyWhenPaid()
    {
        Start.Game();
        // Stage 2 costs 500000, so one short is refused and takes nothing. Exactly enough succeeds
        // and leaves 0.
        PlayerData.Money = 499999;
        Assert.False(StageInspector.IsUserMoneyEnoughUnlock(2));
        Assert.False(StageInspector.PayForUnlock(2));
        Assert.Equal(499999, PlayerData.Money);
        Assert.False(StageInspector.IsUnlocked(2));
        PlayerData.Money = 500000;
        Assert.True(StageInspector.IsUserMoneyEnoughUnlock(2));
        Assert.True(StageInspector.PayForUnlock(2));
        Assert.Equal(0, PlayerData.Money);
        Assert.True(StageInspector.IsUnlocked(2));
        // Paying for stage 2 does not unlock stage 3.
        Assert.False(StageInspector.IsUnlocked(3));
    }

    [Fact]
    public void Skill_ActiveTimeBySavedLevelThenButtonBackAfter30s()
    {
        Start.Game(isMale: false);
        PlayerData.HideLevel = 5;
        // The game scene loads again, now with the saved level.
        Program.Load(1, false, StageInfo.ControlSetting.BUTTON);
        // With the spawn spots cleared no hunter appears, so the skill timing runs undisturbed.
        GameManager.Instance.Maze.SpawnSpots.Clear();
        // The 13 s wait lets the pre-game countdown finish before the skill is pressed.
        Start.Do("wait 13", "click Rush Button", Wait(9.8f));
        Character player = GameManager.Instance.Character;
        MazeControlPanel panel = UnityEngine.Object.FindObjectOfType<MazeControlPanel>();
        Assert.True(player.IsHiding);
        // Level 5 keeps the hide on for about 10 s: on at 9.8 s, off at 10.2 s.
        Assert.Equal("Ready in 20s", panel.RushCooldownLabel.text);
        Start.Do("wait 0.4");
        Assert.False(player.IsHiding);
        // The button stays disabled at 29.8 s and is enabled again at 30.2 s, thirty seconds after
        // the press.
        Start.Do(Wait(19.6f));
        Assert.False(panel.RushButton.collider.enabled);
        Start.Do("wait 0.4");
        Assert.True(panel.RushButton.collider.enabled);
        Assert.False(panel.RushCooldownLabel.gameObject.activeSelf);
    }

    [Fact]
    public void Stick_SideButtonTurnsInPlace_AfterStraightItTurnsAndSteps()
    {
        Character player = Start.Calm(control: StageInfo.ControlSetting.STICK).Character;
        // With a finger held on the stick, brushing a side button and letting go only turns the
        // player.
        Start.Do("finger down 100 100", "press Stick", "hover Right Button", "hover none", "wait 0.5");
        Assert.Equal(MovableDirection.EAST, player.Direction);
        Start.Do("hover Left Button", "hover none", "wait 0.5");
        Assert.Equal(MovableDirection.NORTH, player.Direction);
        Assert.Equal(102, player.CurrentNodeIndex);
        // With Straight hovered first, Right turns as well as steps. The player goes north from
        // 102 to 91, then east to 92.
        Start.Do("hover Straight Button", "hover Right Button", "wait 1.2", "hover none", "wait 0.5", "finger up");
        Assert.Equal(MovableDirection.EAST, player.Direction);
        Assert.Equal(92, player.CurrentNodeIndex);
    }

    private static string Page()
    {
        Transform tutorial = UnityEngine.Object.FindObjectOfType<TutorialPage>().transform;
        // Single expects exactly one active child whose name starts with Page. Zero or several
        // active pages fail the call.
        return tutorial.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.name.StartsWith("Page")).name;
    }

    [Fact]
    public void Tutorial_HelpPagesWrapAfterTheLastAndBeforeTheFirst()
    {
        Start.Calm();
        Start.Do("click PauseButton", "click Help");
        Assert.StartsWith("Page1", Page());
        // Next past the third page wraps to the first, and Prev from the first wraps back to the
        // third.
        Start.Do("click TutorialNext", "click TutorialNext");
        Assert.StartsWith("Page3", Page());
        Start.Do("click TutorialNext");
        Assert.StartsWith("Page1", Page());
        Start.Do("click TutorialPrev");
        Assert.StartsWith("Page3", Page());
    }

    [Fact]
    public void Clock_MinuteAlertOnEachNewMinuteForThreeSeconds()
    {
        Start.Calm();
        GameInfoPanelBottom bottom = UnityEngine.Object.FindObjectOfType<GameInfoPanelBottom>();
        // At 58.8 s no alert sound has played. Half a second later the alert shows 2 minutes left.
        Start.Do("wait 58.8");
        Assert.DoesNotContain("[audio] play electricity", Start.Log);
        Start.Do("wait 0.5");
        Assert.True(bottom.TimeLeftAlert.enabled);
        Assert.Equal("2", bottom.TimeLeftLabel.text);
        // Both the alert and its label are hidden again three seconds later.
        Start.Do("wait 3");
        Assert.False(bottom.TimeLeftAlert.enabled || bottom.TimeLeftLabel.enabled);
        // At the next minute the label reads 1, and each of the two minutes has played its sound
        // once.
        Start.Do("wait 57");
        Assert.Equal("1", bottom.TimeLeftLabel.text);
        Assert.Equal(2, Start.Log.Count(l => l == "[audio] play electricity"));
    }

    [Fact]
    public void Restart_GivesAFreshCountdownAndRound()
    {
        GameManager gm = Start.Round();
        // The turn and step give the first hunter time to appear.
        Start.Do("click Right Button", "wait 0.5", "click Straight Button", "wait 1");
        Assert.Single(gm.EnemyManager.Enemies);
        // Restart returns to a fresh countdown: no pause panel, normal time scale, no hunters, no
        // reward, and the player back on 102 facing north.
        Start.Do("click PauseButton", "click Restart");
        Assert.Equal(GameManager.GameState.PRE_GAME, gm.State);
        Assert.False(RunForMoney.UIManager.Instance.IsPanelOpen("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(gm.EnemyManager.Enemies);
        Assert.Equal(0, gm.RewardManager.Reward);
        Assert.Equal(102, gm.Character.CurrentNodeIndex);
        Assert.Equal(MovableDirection.NORTH, gm.Character.Direction);
        Start.Do("wait 13");
        Assert.Equal(GameManager.GameState.PLAYING, gm.State);
        // Thirteen seconds cover the countdown, and the new round has run about a second.
        Assert.InRange(gm.TimeElapsed, 0.5f, 1.5f);
        Start.Do("wait 1");
        Assert.Single(gm.EnemyManager.Enemies);
    }
}
