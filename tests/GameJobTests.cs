using RunForMoney;
using UnityEngine;
using Xunit;

public class GameJobTests
{
    [Fact]
    public void G1_StageStartsWithMapPlayerAndPanels()
    {
        Start.Game(stage: 2);
        GameManager gm = GameManager.Instance;
        Assert.Equal(2, gm.Maze.StageId);
        Assert.Equal(gm.Maze.StartNodeIndex, gm.Character.CurrentNodeIndex);
        Assert.Equal(MovableDirection.NORTH, gm.Character.Direction);
        Assert.True(RunForMoney.UIManager.Instance.IsPanelOpen("PanelInGameInfo"));
        Assert.True(RunForMoney.UIManager.Instance.IsPanelOpen("PanelMazeControlOld"));
    }
}
