/*
 * Finds step paths on a grid where each cell has six neighbours. The search expands the whole
 * frontier one layer at a time, recording each cell's first-found parent, until the target appears
 * as a neighbour. It then walks parents back to the start and returns the path from start to
 * target. It returns null when the frontier empties, exceeds 3000 nodes or reaches the cost limit.
 * FindPathRel supplies a cost function from MapData that blocks grid types 301 and 302.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAVIREX;

public static class PathFinder
{
    /// <summary>
    /// Neighbour offsets for even x columns: the two diagonal cells are at y - 1. NodeNear1 is used
    /// for odd columns, with diagonals at y + 1. For example, (2,2) reaches (1,1) and (3,1), while
    /// (3,2) reaches (2,3) and (4,3).
    /// </summary>
    private static Vector2Int[] NodeNear0 = new Vector2Int[6]
    {
            new Vector2Int(0, -1),
            new Vector2Int(0, 1),
            new Vector2Int(-1, 0),
            new Vector2Int(1, 0),
            new Vector2Int(-1, -1),
            new Vector2Int(1, -1),
    };

    private static Vector2Int[] NodeNear1 = new Vector2Int[6]
    {
            new Vector2Int(0, -1),
            new Vector2Int(0, 1),
            new Vector2Int(-1, 0),
            new Vector2Int(1, 0),
            new Vector2Int(-1, 1),
            new Vector2Int(1, 1),
    };

    private struct path_node
    {
        public Vector2Int position;
        public float cost;
    }

    /// <summary>
    /// Sum of the absolute axis differences, e.g. (2,3) to (5,1) gives 3 + 2 = 5.
    /// </summary>
    public static int GetDistance(Vector2Int start, Vector2Int end, int limit = 50)
    {
        return (Math.Abs(start.x - end.x) + Math.Abs(start.y - end.y));
    }

    public static Vector2Int[] FindPathRel(Vector2Int start, Vector2Int target)
    {
        return FindPath
        (
            MapPositionHelper.MapSize,
            start,
            target,
            (Vector2Int a, Vector2Int b) =>
            {
                var grid = MapData.GetGrid(b.x, b.y);
                // A negative step cost makes FindPathWithLimit skip the cell, so these grid types
                // are never entered.
                if (grid.type == 301 || grid.type == 302) { return -1.0f; }
                return 1.0f;
            }
        );
    }

    public static Vector2Int[] FindPath(Vector2Int mapSize, Vector2Int start, Vector2Int target, Func<Vector2Int, Vector2Int, float> costFunc)
    {
        return FindPathWithLimit(mapSize, start, target, -1, costFunc);
    }

    /// <summary>
    /// Appends the found cells to path and returns true; path is left unchanged when no path
    /// exists.
    /// </summary>
    public static bool FindPath(Vector2Int mapSize, Vector2Int start, Vector2Int target, Func<Vector2Int, Vector2Int, float> costFunc, List<Vector2Int> path)
    {
        var ret = FindPath(mapSize, start, target, costFunc);
        if (ret != null)
        {
            path.AddRange(ret);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// limit is compared with accumulated step cost and applies only when above 1, so FindPath's -1
    /// means no limit. Steps whose costFunc result is 0 or negative are not taken.
    /// </summary>
    public static Vector2Int[] FindPathWithLimit(Vector2Int mapSize, Vector2Int start, Vector2Int target, float limit, Func<Vector2Int, Vector2Int, float> costFunc)
    {
        int width = mapSize.x;
        int height = mapSize.y;

        var pathParent = new Dictionary<int, path_node>();
        var openList = new List<path_node>();
        var swapList = new List<path_node>();

        path_node tnode;
        tnode.position = start;
        tnode.cost = 0;
        openList.Add(tnode);

        while (openList.Count != 0)
        {
            // Caps the frontier size; a wider layer gives up and returns null.
            if (openList.Count > 3000)
            {
                return null;
            }

            // Orders the layer by accumulated cost plus straight-line distance to the target. This
            // only decides which parent is recorded first and which target hit is found first
            // within a layer.
            openList.Sort((a, b) =>
            {
                var ao = ((a.cost + Vector2Int.Distance(a.position, target)) - (b.cost + Vector2Int.Distance(b.position, target)));
                return (int)Mathf.Sign(ao);
            });
            foreach (var node in openList)
            {
                var nodePos = node.position;

                float nodeCost = node.cost;
                // The first frontier node whose cost reaches the limit ends the whole search with
                // null.
                if (limit > 1 && nodeCost >= limit)
                {
                    return null;
                }

                var nears = (nodePos.x % 2 == 0 ? NodeNear0 : NodeNear1);
                for (int j = 0; j < nears.Length; j++)
                {
                    var nearPos = nodePos + nears[j];
                    if (nearPos.x < 0 || nearPos.x >= mapSize.x || nearPos.y < 0 || nearPos.y >= mapSize.y)
                    {
                        continue;
                    }
                    // Cells are keyed as y * width + x, e.g. (3,2) on a 100-wide map is 203.
                    int nearIndex = nearPos.y * mapSize.x + nearPos.x;

                    // Reaching the target as a neighbour ends the search immediately and rebuilds
                    // the path through pathParent.
                    if (nearPos == target)
                    {
                        pathParent.Add(nearIndex, node);

                        Vector2Int start_chase = target;
                        var s = new List<Vector2Int>();
                        while (start != start_chase)
                        {
                            s.Add(start_chase);

                            int cIndex = start_chase.y * width + start_chase.x;

                            Vector2Int nextStartChase = pathParent[cIndex].position;

                            // A cell whose recorded parent is itself ends the walk with an empty
                            // array.
                            if (nextStartChase == start_chase)
                            {
                                s.Clear();
                                return s.ToArray();
                            }
                            else
                            {
                                start_chase = nextStartChase;
                            }
                        }

                        // The walk collects cells from target back toward start, so start is added
                        // last and the list is reversed.
                        s.Add(start);
                        s.Reverse();
                        return s.ToArray();
                    }
                    else
                    {
                        // A cell is kept only the first time it is reached, so its recorded parent
                        // comes from the earliest layer and earliest sorted node.
                        if (!pathParent.ContainsKey(nearIndex))
                        {
                            float stepCost = costFunc(nodePos, nearPos);

                            if (stepCost > 0)
                            {
                                path_node nextNode;
                                nextNode.position = nearPos;
                                nextNode.cost = stepCost + nodeCost;
                                swapList.Add(nextNode);
                                pathParent.Add(nearIndex, node);
                            }
                        }
                    }
                }
            }
            // The new layer replaces the old one; the start cell is never recorded in pathParent,
            // so it can be reached again as a neighbour.
            openList.Clear();
            openList.AddRange(swapList);
            swapList.Clear();
        }

        return null;
    }
}
