/*
 * Builds a tile-keyed table of road waypoints from the map layer's paths, then runs two timed
 * loops. One loop spawns carriage units on a random road tile in view. The other triggers a scene
 * effect. Update drives every live carriage along its path each frame and removes it once it runs
 * out of points or travels far enough. Spawning depends on LoadPaths having filled gridMap: while
 * the table is empty, IsRoadPoint rejects every tile, so no carriage appears.
 */
using System.Runtime.CompilerServices;
using Coffee.UIParticleExtensions;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DRAVIREX;
using GameScene;
using Map;
using System;

[Serializable]
public class RoadPath
{
    [SerializeField]
    public Vector3[] points;
}

/// <summary>
/// Pairs a map path with the index of one of its points; gridMap holds one of these per road tile.
/// </summary>
public class RoadWayPoint
{
    public MapPathPoints path { get; protected set; }
    public ushort idx { get; protected set; }
    public RoadWayPoint(MapPathPoints p, ushort _idx)
    {
        path = p;
        idx = _idx;
    }
}

//自动导出道路信息的脚本
[Serializable]
public class RoadPathObject
{
    [SerializeField] 
    public List<RoadPath> paths = new List<RoadPath>();
}

//马车
public class MaCheUnit
{
    RoadWayPoint waypoint;
    FrameAnimObject renderObject;

    public bool bDestroy { get; protected set; }

    Vector3 nextPosition;
    ushort currentIdx;
    float movedistance;
    short direction = 1;
    /// <summary>
    /// Starts at the waypoint's point and takes a direction from MathEx.PercentageI(50), but forces
    /// it forward near the start (idx up to 2) and backward near the end. With 10 points and idx 9,
    /// 9 &gt; 8 gives -1. If no neighbour point exists, the unit is flagged for removal at once.
    /// </summary>
    public MaCheUnit(RoadWayPoint point)
    {
        waypoint = point;
        currentIdx = waypoint.idx;

        Vector2 pos = point.path.Points[currentIdx];
        renderObject = new FrameAnimObject("Army", "mache", pos);

        direction = MathEx.PercentageI(50) ? (short)-1 : (short)1;
        if(direction < 0 && point.idx <= 2)
        {
            direction = 1;
        }
        else if(direction > 0 && point.idx > (waypoint.path.Points.Length - 2))
        {
            direction = -1;
        }
        bDestroy = !UpdateNextPosition();
    }

    /// <summary>
    /// Steps currentIdx one point in the current direction, stores that point as the target and
    /// turns the sprite toward it with GetDir. It returns false when the step leaves the points
    /// array, and callers turn that into bDestroy.
    /// </summary>
    bool UpdateNextPosition()
    {
        int idx = currentIdx + direction;
        if (idx >= 0 && idx < waypoint.path.Points.Length)
        {
            nextPosition = (Vector3)waypoint.path.Points[idx];
            currentIdx = (ushort)idx;
            int type = GetDir((Vector3)renderObject.GetRenderingPos(), nextPosition);
            renderObject.ChangeState("stand", type);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 马车的移动方式:直线
    /// </summary>
    ///
    public void onUpdate()
    {
        if(bDestroy)
        {
            return;
        }
        Vector2 pos = renderObject.GetRenderingPos();
        Vector3 current = new Vector3(pos.x, pos.y, 0);
        // A gap of 0.01 or less counts as arrival. MoveTowards moves at most MacheSpeed per call,
        // with no frame-time scaling.
        if (Vector3.Distance(current, nextPosition) > 0.01)
        {
            Vector3 newpos = Vector3.MoveTowards(current, nextPosition, DynamicEffectManager.Instance.MacheSpeed);
            renderObject?.SetPosition(newpos);

            Vector2Int tile = MapPositionHelper.ConvertWorldPosToTilePos(newpos);
            // The sprite is hidden on tiles whose build type is 1 or 2. It stays visible on type
            // 0, on types above 2 and on tiles without grid info.
            if (GameScene.UnitManager.GetGridInfoBy(tile.x, tile.y, out GameScene.GridInfo grid))
            {
                int buildtype = grid.GetBuildType();
                renderObject?.SetVisible(buildtype == 0 ||  buildtype > 2);
            }
            else
            {
                renderObject?.SetVisible(true);
            }

            // Adds MacheSpeed per moving frame rather than the distance actually covered. With
            // speed 0.001 and MacheDistance 10, the unit is flagged after about 10000 moving
            // frames.
            movedistance += DynamicEffectManager.Instance.MacheSpeed;
            if(movedistance > DynamicEffectManager.Instance.MacheDistance)
            {
                bDestroy = true;
            }
        }
        else
        {
            bDestroy = !UpdateNextPosition();
        }
    }

    /// <summary>
    /// Frees the render object; Update calls this just before dropping the unit from the list.
    /// </summary>
    public void Destory()
    {
        renderObject?.Destroy();
        renderObject = null;

        bDestroy = true;
    }

    /// <summary>
    /// Atan2(x, y) measures the angle from +Y, positive toward +X, in -180..180, and each sector
    /// maps to a facing code for ChangeState. Straight up (0,1) gives 0 and code 3. Right (1,0)
    /// gives 90 and code 5. Straight down gives 180 and falls through to 6, the same as below -140.
    /// </summary>
    public static int GetDir(Vector3 from, Vector3 to)
    {
        Vector3 dir = to - from;
        float v = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        //  角度区间使用 -180 -- 180
        if (v < -140.0f)
        {
            return 6;
        }
        else if (v >= -140.0f && v < -110.0f)
        {
            return 1;
        }
        else if (v >= -110.0f && v < -70.0f)
        {
            return 2;
        }
        else if (v >= -70.0f && v < -40.0f)
        {
            return 7;
        }
        else if (v >= -40.0f && v < 40.0f)
        {
            return 3;
        }
        else if (v >= 40.0f && v < 70.0f)
        {
            return 4;
        }
        else if (v >= 70.0f && v < 110.0f)
        {
            return 5;
        }
        else if (v >= 110.0f && v < 140.0f)
        {
            return 8;
        }
        return 6;
    }
}

public class DynamicEffectManager : MonoSingleton<DynamicEffectManager>
{
    public int RoadMapID = 0;
    public int RandCheInterval = 60;
    public int RandInterval = 30;
    public int Percentage = -1;

    public float MacheSpeed = 0.001f;
    public float MacheDistance = 10;

    /// <summary>
    /// Keyed by GetGridKey; when several path points share a tile, the first one added keeps it.
    /// </summary>
    Dictionary<int, RoadWayPoint> gridMap = new Dictionary<int, RoadWayPoint>();
    List<MaCheUnit> units = new List<MaCheUnit>();

    /// <summary>
    /// Packs x into the high 16 bits and ORs in y, so (3,5) gives 196608 | 5 = 196613. Keys stay
    /// distinct only for y in 0..65535.
    /// </summary>
    static int GetGridKey(int x, int y)
    {
        return (x << 16 | y);
    }

    public void LoadPaths(string path, Action onComplete)
    {
        _loadPath(path, onComplete);
    }
    /// <summary>
    /// Converts every point of every path to a tile and records it. After every 301 points it waits
    /// until the end of the frame, which spreads the work over frames. onComplete runs once all
    /// points are done.
    /// </summary>
    async void _loadPath(string path, Action onComplete)
    {
        var list = MapLayerManager.Instance.PathList;
        int count = 0;
        for (int i = 0; i < list.Length; ++i)
        {
            var p = list[i];
            for (int idx = 0; idx < p.Points.Length; ++idx)
            {
                var tile = MapPositionHelper.ConvertWorldPosToTilePos(p.Points[idx]);
                int key = GetGridKey(tile.x, tile.y);
                if (!gridMap.ContainsKey(key))
                {
                    gridMap.Add(key, new RoadWayPoint(p, (ushort)idx));
                }
                ++count;
                if(count > 300)
                {
                    count = 0;
                    await Awaiters.EndOfFrame;
                }
            }
        }
        onComplete?.Invoke();
    }

    /// <summary>
    /// Both loops run for as long as this component is alive.
    /// </summary>
    private void Start()
    {
        StartCoroutine(_AutoCreateCheEffect());
        StartCoroutine(_AutoCreateEffect());
    }

    /// <summary>
    /// Every RandCheInterval seconds, if MathEx.PercentageI(Percentage) passes, it collects
    /// on-screen tiles that IsRoadPoint accepts and spawns a carriage at one picked at random.
    /// </summary>
    IEnumerator _AutoCreateCheEffect()
    {
        while (true)
        {
            yield return new WaitForSeconds(RandCheInterval);
            if(MathEx.PercentageI(Percentage))
            {
                List<Vector2Int> viewsList = MapPositionHelper.GetScreenTilesBy(14, IsRoadPoint);
                if (viewsList.Count > 0)
                {
                    var gridPos = viewsList[UnityEngine.Random.Range(0, viewsList.Count) % viewsList.Count];
                    // The candidate tiles were filtered by IsRoadPoint, which uses the same key,
                    // so this lookup normally finds the waypoint.
                    if (gridMap.TryGetValue(GetGridKey(gridPos.x, gridPos.y), out var point))
                    {
                        units.Add(new MaCheUnit(point));
                    }
                }
            }
        }
    }

    IEnumerator _AutoCreateEffect()
    {
        while (true)
        {
            yield return new WaitForSeconds(RandInterval);
            SceneManager.Instance.PlayEffect();
        }
    }

    public bool IsRoadPoint(int x, int y)
    {
        int key = GetGridKey(x, y);
        if(gridMap.ContainsKey(key)) return true;
        return false;
    }

    /// <summary>
    /// The index advances only when a unit is kept; after RemoveAt, the next unit slides into slot
    /// i and is not skipped. A unit flagged during onUpdate is removed on the following frame.
    /// </summary>
    void Update()
    {
        int i = 0;
        while(i < units.Count)
        {
            var ins = units[i];
            if (!ins.bDestroy)
            {
                ins.onUpdate();
                ++i;
            }
            else
            {
                ins.Destory();
                units.RemoveAt(i);
            }
        }
    }
}
