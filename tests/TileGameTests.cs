/*
 * These tests drive the game through Play, which restarts the host where a test asks and runs text
 * commands that drag, point, press, wait, call methods and set fields. Each test then checks
 * TileGameManager fields and which scene objects are active or parented where. Play.Run fails a
 * test when any command prints an exception, and the tests never run in parallel because they
 * share one host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TileGameTests
{
    [Fact]
    public void TwoPlayersPlayAMatchToThePanelTheirScoresGive()
    {
        Host.Start();
        // Mode 0 is two people at one screen; after changestate 0, waiting 4 seconds lets the deal
        // finish before the hands are counted.
        Play.Run("call GameManager SetGameMode 0", "call MainMenu SetActive 0", "call GameManager changestate 0", "wait 4");
        Assert.Equal(7, Host.Find("P1Hand").transform.Cast<Transform>().Count(slot => slot.childCount == 1));
        Assert.Equal(7, Host.Find("P2Hand").transform.Cast<Transform>().Count(slot => slot.childCount == 1));
        // Player 2 drags first, out of turn, so nothing lands on the board; the pressed Player 1
        // tile sits on layer 2 until it is released.
        Play.Run("drag P2Hand/0/0 Board/1", "wait 1", "point P1Hand/0/0", "press");
        Assert.Equal(0, Play.Placed());
        Assert.Equal(2, Host.Find("P1Hand/0/0").layer);
        Play.Run("release");
        Assert.Equal(0, Host.Find("P1Hand/0/0").layer);
        for (int move = 0; move < 13; move++)
        {
            // Even moves take Player 1's slot move/2 and odd moves Player 2's, so move 12 places
            // Player 1's seventh tile on Board/12. The extra drag to Board/0 must place nothing,
            // because the first move filled that area.
            Play.Run($"drag {(move % 2 == 0 ? "P1Hand" : "P2Hand")}/{move / 2}/0 Board/{move}", "wait 1", "drag P2Hand/6/0 Board/0", "wait 0.1");
            Assert.Equal(move + 1, Play.Placed());
        }
        // After all 13 areas are filled, exactly one of the Win, Lose and Draw panels must be
        // active, and it must match the comparison of the scores.
        Play.Run("wait 3");
        TileGameManager game = Play.Get<TileGameManager>("GameManager");
        string result = game.Player1Score > game.Player2Score ? "Win" : game.Player1Score < game.Player2Score ? "Lose" : "Draw";
        Assert.Equal(new[] { result }, new[] { "Win", "Lose", "Draw" }.Where(Play.Active));
        Assert.Equal(game.Player1Score.ToString(), game.P1Text.text);
        Assert.Equal(game.Player2Score.ToString(), game.P2Text.text);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void TheComputerAnswersWithOneTileAndHandsTheTurnBack(int mode)
    {
        TileGameManager game = Play.Deal(mode);
        // Fire beside nothing its Fire beats: Medium falls back to its last choice.
        Play.Run("drag P1Hand/0/0 Board/0", "wait 1");
        // While the computer is thinking, the state is 2; once it has played, the state returns to
        // 1.
        Assert.Equal(2, game.CurrentState);
        Play.Run("wait 3");
        Assert.Equal(1, game.CurrentState);
        Assert.Equal(2, Play.Placed());
        // 13 areas less the two filled ones leaves 11.
        Assert.Equal(11, game.AvalableTiles.Count);
    }

    [Fact]
    public void TheComputerTakesTheLastFreeArea()
    {
        TileGameManager game = Play.Deal(2);
        // A board of two areas: Fire beside Fire gives Medium no advantage.
        game.AvalableTiles.RemoveRange(2, 11);
        Play.Run("drag P1Hand/0/0 Board/0", "wait 4");
        Assert.Equal(2, Play.Placed());
        Assert.Empty(game.AvalableTiles);
    }

    [Fact]
    public void TilesScoreAgainstTheirNeighbours()
    {
        TileGameManager game = Play.Deal(0);
        // The camera's starting position is recorded so that a shake can be detected as a change.
        Vector3 camera = Host.Find("Main Camera").transform.position;
        // Water first; Nature beats it: +1 with a combo of 1.
        Play.Run("drag P1Hand/1/0 Board/5", "wait 1", "drag P2Hand/2/0 Board/6", "wait 1");
        Assert.Equal((0, 1), (game.Player1Score, game.Player2Score));
        Assert.Equal(camera, Host.Find("Main Camera").transform.position);
        // Fire beside the Water that beats it: -1, and the camera shakes.
        Play.Run("drag P1Hand/0/0 Board/4", "wait 1");
        Assert.Equal(-1, game.Player1Score);
        Assert.NotEqual(camera, Host.Find("Main Camera").transform.position);
        // Water beside Fire (+1, combo 1) and beside Water: a special point for the Fire on the board.
        Play.Run("drag P2Hand/1/0 Board/0", "wait 1");
        // 1 earlier point + 1 + 1 special point = 3.
        Assert.Equal(3, game.Player2Score);
    }

    [Fact]
    public void TheTutorialComputerShowsAStepWithEachOfItsFirstTiles()
    {
        TileGameManager game = Play.Deal(4);
        Assert.False(Play.Active("MainMenu"));
        Play.Run("drag P1Hand/0/0 Board/5", "wait 4");
        // After the tutorial computer answers, only Step 5 is shown, and its "Fire 2" tile sits in
        // an area.
        Assert.Equal(new[] { "Step 5" }, game.TM.Steps.Where(step => step.activeSelf).Select(step => step.name));
        Assert.Equal("Area", Host.Find("Fire 2").transform.parent.name);
        Assert.Equal(2, Play.Placed());
        Play.Run("drag P1Hand/1/0 Board/12", "wait 4");
        Assert.Equal(new[] { "Step 6" }, game.TM.Steps.Where(step => step.activeSelf).Select(step => step.name));
        Assert.Equal("Area", Host.Find("Nature 2").transform.parent.name);
        Assert.Equal(4, Play.Placed());
        Assert.Equal(1, game.CurrentState);
    }

    [Fact]
    public void RestartRebuildsTheBoardAndTheHelperShowsTheElements()
    {
        Host.Start();
        Play.Run("call GameManager changestate 6");
        Assert.True(Play.Active("Elements"));
        // The score is set to 5 so that RestartGame visibly zeroes it.
        Play.Run("set GameManager Player1Score 5", "call GameManager RestartGame", "wait 0.1");
        Assert.Equal(0, Play.Get<TileGameManager>("GameManager").Player1Score);
        Assert.True(Play.Active("MainMenu"));
        Assert.False(Play.Active("Elements"));
    }
}
