using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVIREX
{
    /// <summary>
    /// Map coordinates: tiles (x, y) with key y * MapSize.x + x, world points on the z = 0 plane, and
    /// screen pixels through the map camera.
    /// Tiles are 3.2 x 1.6 diamonds on a hexagonal neighbourhood chosen by x parity (GridInfoMethods
    /// dirArrow0/dirArrow1): one step in y moves half a tile left and half a tile down, one step in x
    /// moves a whole tile down on even columns and half a tile right and down on odd ones. Tile (0,0)
    /// sits at the world origin and the map spreads into negative y, inside the quadtree rect that
    /// MapLayerManager.Awake builds.
    /// </summary>
    public static class MapPositionHelper
    {
        public static Vector2 TileSize = new Vector2(3.2f, 1.6f);
        public static Vector2 HalfTileSize = new Vector2(1.6f, 0.8f);
        /// <summary>
        /// Read before the map file sets it (MapLayerManager.Awake, SceneManager.Start), so the default
        /// is the size of the shipped map (Assets/MapSource/make_map.py).
        /// </summary>
        public static Vector2Int MapSize = new Vector2Int(100, 100);

        /// <summary>The centre of a tile.</summary>
        public static Vector2 CaulculateTilePos(Vector2Int pos)
        {
            int k = FloorDiv(pos.x, 2);
            int e = pos.x - 2 * k;
            // In half-tile units: a along x (1.6), b along y (0.8).
            int a = k - pos.y;
            int b = -pos.y - 3 * k - 2 * e;
            return new Vector2(a * HalfTileSize.x, b * HalfTileSize.y);
        }

        /// <summary>Where things standing on a tile are placed: a tile height above its centre.</summary>
        public static Vector2 CaulculateTilePosBias(Vector2Int pos)
        {
            return CaulculateTilePos(pos) + new Vector2(0, TileSize.y);
        }

        public static Vector2 CaulculateTilePosBiasWith(int gx, int gy)
        {
            return CaulculateTilePosBias(new Vector2Int(gx, gy));
        }

        /// <summary>The tile whose diamond holds the point; checkInside clamps it into the map.</summary>
        public static Vector2Int ConvertWorldPosToTilePos(Vector2 pos, bool checkInside = false)
        {
            float u = pos.x / HalfTileSize.x;
            float v = pos.y / HalfTileSize.y;
            int p = Mathf.FloorToInt((u + v) / 2f + 0.5f);
            int q = Mathf.FloorToInt((u - v) / 2f + 0.5f);
            int a = p + q, b = p - q;
            int k = FloorDiv(a - b, 4);
            int e = (a - b - 4 * k) / 2;
            var tile = new Vector2Int(2 * k + e, k - a);
            if (checkInside)
            {
                tile.x = Mathf.Clamp(tile.x, 0, MapSize.x - 1);
                tile.y = Mathf.Clamp(tile.y, 0, MapSize.y - 1);
            }
            return tile;
        }

        static int FloorDiv(int a, int b)
        {
            int q = a / b;
            return (a % b != 0 && ((a < 0) != (b < 0))) ? q - 1 : q;
        }

        static Camera MapCamera
        {
            get
            {
                var cam = MapLayerManager.Instance.MainCamera;
                return cam ? cam : Camera.main;
            }
        }

        /// <summary>The point of the map plane (z = 0) under a screen point; bgPos is the screen size.</summary>
        public static Vector2 ScreenPosToWorldPos(Vector2 screenPos, Vector2 bgPos)
        {
            var cam = MapCamera;
            if (!cam) return Vector2.zero;
            var ray = cam.ViewportPointToRay(new Vector3(screenPos.x / bgPos.x, screenPos.y / bgPos.y, 0));
            if (Mathf.Abs(ray.direction.z) < 1e-6f) return ray.origin;
            return ray.GetPoint(-ray.origin.z / ray.direction.z);
        }

        /// <summary>Screen pixels of a point of the map plane.</summary>
        public static Vector2 WorldPosToScreenPos(Vector2 worldPos)
        {
            var cam = MapCamera;
            if (!cam) return Vector2.zero;
            return cam.WorldToScreenPoint(new Vector3(worldPos.x, worldPos.y, 0));
        }

        /// <summary>A point of the map plane in the local coordinates of a UI rectangle.</summary>
        public static Vector2 WorldPosToScreenFix(RectTransform bg, Vector2 worldPos)
        {
            Vector2 screen = WorldPosToScreenPos(worldPos);
            if (!bg) return screen;
            return bg.InverseTransformPoint(new Vector3(screen.x, screen.y, 0));
        }

        public static Vector2 GridToScreen(Vector2Int gridPos, RectTransform bg)
        {
            return WorldPosToScreenFix(bg, CaulculateTilePosBias(gridPos));
        }

        /// <summary>The tile under a screen point, for things drawn at CaulculateTilePosBias.</summary>
        public static Vector2Int SelectMapPos(Vector2 pos)
        {
            return ConvertWorldPosToTilePos(ScreenPosToWorldPos(pos, new Vector2(Screen.width, Screen.height)) - new Vector2(0, TileSize.y), true);
        }

        /// <summary>The tile under a screen point, half a tile higher than SelectMapPos.</summary>
        public static Vector2Int SelectMapPosHalfUp(Vector2 pos)
        {
            return ConvertWorldPosToTilePos(ScreenPosToWorldPos(pos, new Vector2(Screen.width, Screen.height)) - new Vector2(0, HalfTileSize.y), true);
        }

        /// <summary>True when the segment lies in the rect or crosses it.</summary>
        public static bool LineInRect(Vector2 P1, Vector2 P2, Rect rect)
        {
            return rect.Contains(P1) || rect.Contains(P2) || LineIntersectRect(P1, P2, rect);
        }

        /// <summary>True when the segment crosses an edge of the rect.</summary>
        public static bool LineIntersectRect(Vector2 P1, Vector2 P2, Rect rect)
        {
            var a = new Vector2(rect.xMin, rect.yMin);
            var b = new Vector2(rect.xMax, rect.yMin);
            var c = new Vector2(rect.xMax, rect.yMax);
            var d = new Vector2(rect.xMin, rect.yMax);
            return SegmentsCross(P1, P2, a, b) || SegmentsCross(P1, P2, b, c)
                || SegmentsCross(P1, P2, c, d) || SegmentsCross(P1, P2, d, a);
        }

        static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
        }

        static bool SegmentsCross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
        {
            float d1 = Cross(q1, q2, p1), d2 = Cross(q1, q2, p2);
            float d3 = Cross(p1, p2, q1), d4 = Cross(p1, p2, q2);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0))) return true;
            return (d1 == 0 && OnSegment(q1, q2, p1)) || (d2 == 0 && OnSegment(q1, q2, p2))
                || (d3 == 0 && OnSegment(p1, p2, q1)) || (d4 == 0 && OnSegment(p1, p2, q2));
        }

        static bool OnSegment(Vector2 a, Vector2 b, Vector2 p)
        {
            return Mathf.Min(a.x, b.x) <= p.x && p.x <= Mathf.Max(a.x, b.x)
                && Mathf.Min(a.y, b.y) <= p.y && p.y <= Mathf.Max(a.y, b.y);
        }

        public static bool IsValidTile(int gx, int gy)
        {
            return gx >= 0 && gx < MapSize.x && gy >= 0 && gy < MapSize.y;
        }

        /// <summary>The tile under the screen centre, the middle of the visible set.</summary>
        static Vector2Int ScreenCenterTile()
        {
            return SelectMapPosHalfUp(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
        }

        /// <summary>True when the tile is within offset tiles of the current screen area.</summary>
        public static bool IsTileInScreen(int gx, int gy, int offset)
        {
            var area = MapLayerManager.Instance.ScreenArea;
            Vector2 p = CaulculateTilePos(new Vector2Int(gx, gy));
            float mx = offset * HalfTileSize.x, my = offset * HalfTileSize.y;
            return p.x >= area.xMin - mx && p.x <= area.xMax + mx && p.y >= area.yMin - my && p.y <= area.yMax + my;
        }

        /// <summary>The keys of the map's tiles within offset steps of mapPos in x and y.</summary>
        public static List<int> GetScreenTileIDs(Vector2Int mapPos, int offset)
        {
            var ids = new List<int>();
            foreach (var t in GetScreenTiles(mapPos, offset))
                ids.Add(t.y * MapSize.x + t.x);
            return ids;
        }

        public static List<int> GetScreenTileIDs(int offset)
        {
            return GetScreenTileIDs(ScreenCenterTile(), offset);
        }

        /// <summary>The map's tiles within offset steps of mapPos in x and y, row by row.</summary>
        public static List<Vector2Int> GetScreenTiles(Vector2Int mapPos, int offset)
        {
            var tiles = new List<Vector2Int>();
            for (int y = mapPos.y - offset; y <= mapPos.y + offset; y++)
                for (int x = mapPos.x - offset; x <= mapPos.x + offset; x++)
                    if (IsValidTile(x, y)) tiles.Add(new Vector2Int(x, y));
            return tiles;
        }

        public static List<Vector2Int> GetScreenTiles(int offset)
        {
            return GetScreenTiles(ScreenCenterTile(), offset);
        }

        /// <summary>The tiles the map manager has in view (its VisibleTiles).</summary>
        public static List<Vector2Int> GetCurScreenTiles()
        {
            var tiles = new List<Vector2Int>();
            var keys = MapLayerManager.Instance.VisibleTiles;
            if (keys == null) return tiles;
            foreach (var key in keys)
                tiles.Add(new Vector2Int(key % MapSize.x, key / MapSize.x));
            return tiles;
        }

        public static List<Vector2Int> GetScreenTilesBy(int offset, Func<int, int, bool> validCheck)
        {
            var tiles = GetScreenTiles(offset);
            if (validCheck != null) tiles.RemoveAll(t => !validCheck(t.x, t.y));
            return tiles;
        }
    }
}
