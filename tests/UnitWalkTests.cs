/*
 * Tests unit walking: a pooled person follows a computed path through UnitWalkSystem, stops when
 * forced, and handles one-point and overlong paths. The last test checks a segment's position
 * against time directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zaltanix.IdleMarket.Pool;
using Zaltanix.Pathfinding;
using Zaltanix.UnitWalk;

public class UnitWalkTests
{
    private static readonly Vector3 Start = new Vector3(0, 0, 0);
    private static readonly Vector3 Target = new Vector3(10, 0, 0);

    /// <summary>
    /// Takes a "People" unit from the pool, sets its speed, computes a path from the origin to
    /// (10,0,0) and registers it so the system moves it each frame.
    /// </summary>
    private static UnitWalkController Walker(float speed)
    {
        var container = TestGame.Start();
        var walker = GameObject.Find("GameplayPool").GetComponent<GameObjectPool>().Provide<UnitWalkController>("People");
        walker.speedForPath = speed;
        walker.Reset();
        walker.StartPathCalculation(Start, Target);
        container.Resolve<UnitWalkSystem>().Register(walker);
        return walker;
    }

    [Fact]
    public void AUnitWalksItsPathThroughTheSystemAndReachesTheTarget()
    {
        var walker = Walker(2);

        // At speed 2 the unit covers 10 units by 5.1 s and faces +x, yet TargetReached only turns
        // true after another 5 s.
        MarketScenes.Wait(5.1f);
        TestGame.AssertNear(Target, walker.transform.position);
        TestGame.AssertNear(new Vector3(1, 0, 0), walker.transform.forward);
        Assert.False(walker.TargetReached);

        MarketScenes.Wait(5);
        Assert.True(walker.TargetReached);
    }

    [Fact]
    public void ForceStopWalkLeavesTheUnitWhereItIs()
    {
        var walker = Walker(2);
        // After 1 s at speed 2 the unit is near x = 2. The range 1 to 3 allows for start-up
        // timing.
        MarketScenes.Wait(1);

        walker.ForceStopWalk();
        Vector3 stopped = walker.transform.position;
        MarketScenes.Wait(1);

        Assert.InRange(stopped.x, 1, 3);
        TestGame.AssertNear(stopped, walker.transform.position);
    }

    [Fact]
    public void ShortAndOverlongPaths()
    {
        var walker = Walker(2);

        // A one-point path is reached within 0.1 s.
        walker.ResolvePath(new List<Vector3> { Target });
        MarketScenes.Wait(0.1f);
        Assert.True(walker.TargetReached);

        // Feeding 502 points makes the model log that it is overwriting segments.
        walker.ResolvePath(Enumerable.Range(0, 502).Select(i => new Vector3(i, 0, 0)).ToList());
        Assert.Contains("#Character# CharacterGameplayModel: Overwriting segments", TestGame.Log.ToString());
    }

    [Fact]
    public void ASegmentClampsToItsEnds()
    {
        // The segment starts at time 1 and takes 2 s. At 0.5 it is still at Start; at 2 it is
        // (2-1)/2 = 0.5 of the way, (5,0,0); at 4 it is clamped to End. With a time of 0 it stays
        // at Start.
        var segment = new UnitWalkSegment { StartTime = 1, Start = Start, End = Target, Displacement = Target - Start, MaxTimeToReachEnd = 2 };

        TestGame.AssertNear(Start, segment.GetPositionAt(0.5));
        TestGame.AssertNear(new Vector3(5, 0, 0), segment.GetPositionAt(2));
        TestGame.AssertNear(Target, segment.GetPositionAt(4));
        segment.MaxTimeToReachEnd = 0;
        TestGame.AssertNear(Start, segment.GetPositionAt(2));
    }
}
