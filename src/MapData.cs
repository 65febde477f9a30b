/*
 * Lua-facing helpers that forward grid-cell and terrain lookups for a tile to SceneManager.
 * GridCell is a small value type marked for xLua's GC optimisation.
 */
using XLua;
using UnityEngine;
using GameScene;
using Client;
using DRAVIREX;

public class MapData
{
    public class Resource
    {
        public int id;
        public string resources_path;
    }


    [XLua.GCOptimize(OptimizeFlag.Default)]
    public struct GridCell
    {
        public byte state;
        public byte county;
        public short type;
    }

    public static GridCell GetGrid(int x, int y)
    {
        return SceneManager.Instance.GetGridConfig(x, y);
    }

    public static int GetTerrain(int x, int y)
    {
        return SceneManager.Instance.GetTerrain(x, y);
    }
}
