using System;
using System.Collections.Generic;
using System.Linq;
using GameScene;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SceneTests
{
    // PathFinder: breadth-first on the x-parity hex grid; a negative cost excludes a tile.
    [Fact]
    public void PathFinderGoesRoundABlockedTileAndFailsWhenTheGoalIsWalledOff()
    {
        var size = new Vector2Int(12, 12);
        var start = new Vector2Int(2, 5);
        var goal = new Vector2Int(6, 5);
        var blocked = new HashSet<Vector2Int> { new Vector2Int(3, 5), new Vector2Int(4, 5), new Vector2Int(4, 4) };
        Func<Vector2Int, Vector2Int, float> cost = (a, b) => blocked.Contains(b) ? -1f : 1f;

        Vector2Int[] path = PathFinder.FindPath(size, start, goal, cost);
        Assert.NotNull(path);
        Assert.Equal(start, path.First());
        Assert.Equal(goal, path.Last());
        Assert.DoesNotContain(path, p => blocked.Contains(p));
        for (int i = 1; i < path.Length; i++)
        {
            Vector2Int d = path[i] - path[i - 1];
            // x-parity neighbours: same column +-1, or the next column at dy 0 or (even x: -1, odd x: +1)
            bool near = (d.x == 0 && Math.Abs(d.y) == 1) ||
                        (Math.Abs(d.x) == 1 && (d.y == 0 || d.y == (path[i - 1].x % 2 == 0 ? -1 : 1)));
            Assert.True(near, $"{path[i - 1]} -> {path[i]}");
        }

        // Wall the goal off: all six neighbours of (6,5) (even column).
        foreach (var n in new[] { new Vector2Int(6, 4), new Vector2Int(6, 6), new Vector2Int(5, 5),
                                  new Vector2Int(7, 5), new Vector2Int(5, 4), new Vector2Int(7, 4) })
            blocked.Add(n);
        Assert.Null(PathFinder.FindPath(size, start, goal, cost));
    }

    // The pools PoolManager builds its flags on: an object handed back with PutTemp is handed out
    // again before a new one is made; RecycleTemps hides it (intoPool) and keeps it for reuse.
    [Fact]
    public void PoolReusesObjectsPutBack()
    {
        int made = 0;
        var hidden = new List<string>();
        var pool = new Pool<string>(4, () => "flag" + (++made), s => hidden.Add(s), null);

        string a = pool.Get();
        pool.PutTemp(a);
        Assert.Same(a, pool.Get());
        Assert.Equal(1, made);

        pool.PutTemp(a);
        pool.RecycleTemps();
        Assert.Equal(new[] { a }, hidden);
        Assert.Same(a, pool.Get());
        Assert.Equal("flag2", pool.Get());
    }
}
