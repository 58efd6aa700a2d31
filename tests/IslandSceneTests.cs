/*
 * Loads the second scene with load 1 and checks three of its systems. These are the monster's
 * physics as key P switches it between two states and key O lifts it, the wave copies spawned
 * under Active Waves, and the Bézier path generated through its waypoints.
 */
using System.Linq;
using PathCreation;
using PathCreation.Examples;
using PhysicsBasedCharacterController;
using UnityEngine;
using Xunit;

public class IslandSceneTests
{
    [Fact]
    public void TheMonsterDigsAndFlapsWithEachStatesPhysics()
    {
        Host.Start();
        Play.Run("load 1", "key P");
        CharacterManager body = Play.Get<CharacterManager>("Monster");
        Assert.Equal((8f, 0.5f, 0.1f), (body.gravityMultiplier, body.dampSpeedUp, body.dampSpeedDown));
        Assert.False(Play.Active("Monster/Model"));
        Assert.True(Play.Get<TrailRenderer>("Monster/FX/DiggingFX/Trail").emitting);
        Play.Run("key P");
        Assert.Equal((8f, 0.2f, 0.18f), (body.gravityMultiplier, body.dampSpeedUp, body.dampSpeedDown));
        Assert.True(Play.Active("Monster/Model"));
        Play.Run("key O");
        Assert.True(body.transform.position.y > 0.3f);
        Assert.False(body.isGrounded);
        Play.Run("wait 3");
        Assert.True(body.isGrounded);
        Assert.Equal(0, body.transform.position.y);
    }

    [Fact]
    public void WavesAreSpawnedAsCopiesThatCrossAndStartAgain()
    {
        Host.Start();
        Play.Run("load 1", "wait 1.1");
        Wave wave = Play.Get<Wave>("Active Waves/0");
        // Assert.Same shows that the copy's BarrelOBJ is its own first child, because Instantiate
        // remaps references to objects inside the copied tree.
        Assert.Same(wave.transform.GetChild(0).gameObject, wave.BarrelOBJ);
        float distance = wave.CurrentWavePos;
        Play.Run("wait 1");
        Assert.True(wave.CurrentWavePos < distance - 5);
        Assert.True(wave.BarrelOBJ.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(wave.transform.localScale.y > 0.5f);
        Play.Run("wait 3");
        Assert.True(wave.CurrentWavePos > 30);
    }

    [Fact]
    public void ThePathRunsThroughItsWaypointsAndCloses()
    {
        Host.Start();
        Play.Run("load 1");
        BezierPath path = Play.Get<PathCreator>("Path").bezierPath;
        Transform[] waypoints = Play.Get<GeneratePathExample>("Path").waypoints;
        Assert.True(path.IsClosed);
        // A closed cubic Bézier path has one anchor and two control points per anchor. That gives
        // three points per waypoint, with the anchors at every third index.
        Assert.Equal(waypoints.Length * 3, path.Points.Count);
        Assert.Equal(waypoints.Select(point => point.position), path.Points.Where((point, i) => i % 3 == 0));
    }
}
