/*
 * Converts between tile coordinates and positions normalized to a sub-map's world rectangle, using
 * bounds loaded from JSON text assets, one entry per asset keyed by its name. A map whose bounds
 * have not finished loading yields (-1,-1) from both conversions.
 */
using System.Collections.Generic;
using Map;
using UnityEngine;
using DRAVIREX;
using libx;

namespace GameScene
{
    public class MapPosSelector
    {
        [System.Serializable]
        private class SubMapInfomation
        {
            public string name;
            public byte id;
            public Vector2 min;
            public Vector2 max;
        }

        private static Dictionary<string,SubMapInfomation> bounds = new Dictionary<string, SubMapInfomation>();

        /// <summary>
        /// Bounds appear only once the completed callback runs; a later asset with the same name
        /// replaces the earlier entry.
        /// </summary>
        public static void LoadBounds(string path)
        {
            AssetRequest json = Assets.LoadAsset(path, typeof(TextAsset));
            json.completed = r =>
            {
                var jsonText = (r.asset as TextAsset).text;
                var infos = JsonUtility.FromJson<SubMapInfomation>(jsonText);
                bounds[infos.name]= infos;
            };
            json.Release();
        }

        public static Vector2Int SelectPosOn(string map,Vector2 pos)
        {
            if (!bounds.ContainsKey(map))
            {
                return new Vector2Int(-1, -1);
            }

            // Scales the normalized pos into the rectangle per axis: with min (0,0), max (100,50)
            // and pos (0.5,0.5) the world point is (50,25), which is then turned into a tile and
            // clamped to the map.
            Vector2Int curPos = MapPositionHelper.ConvertWorldPosToTilePos(bounds[map].min + (bounds[map].max - bounds[map].min) * pos);
            curPos.x = Mathf.Clamp(curPos.x, 0, MapPositionHelper.MapSize.x - 1);
            curPos.y = Mathf.Clamp(curPos.y, 0, MapPositionHelper.MapSize.y - 1);
            MapLayer layer = MapLayerManager.Instance.GetLayer("Zhou");
            // Row-major index into the Zhou layer; the tile must belong to the requested map
            // unless the map is ALL, which still needs its own bounds entry.
            int indx = curPos.y * MapPositionHelper.MapSize.x + curPos.x;
            if (layer.dynamicProjs[indx].ToString() != map && map!="ALL")
            {
                return new Vector2Int(-1, -1);
            }
            return curPos;
        }

        public static Vector2 ProjectPosOn(string map, Vector2Int pos)
        {
            if (!bounds.ContainsKey(map))
            {
                return new Vector2(-1, -1);
            }
            Vector2 curPos = MapPositionHelper.CaulculateTilePos(pos);
            Vector2 range = bounds[map].max - bounds[map].min;
            // Inverse of SelectPosOn: the tile's world position relative to min, divided per axis
            // by the rectangle size, then clamped to 0..1.
            Vector2 proj = (curPos - bounds[map].min) / range;
            proj.x = Mathf.Clamp(proj.x, 0, 1);
            proj.y = Mathf.Clamp(proj.y, 0, 1);
            return proj;
        }
    }
}
