/*
 * Plans a waypoint route on the tile map for the unit object named "qibing0" toward a clicked
 * point. It draws the route as dotted segments with arrows, puts the lingqiObj marker at the end
 * and passes the waypoints to QiBing.movePos. Routes are built in tile coordinates through
 * MapTileManager: a straight row walk, a two- or three-point column route, or one of four diagonal
 * plans chosen by the signs of the row and column differences. Every waypoint is raised 0.8 on y.
 * Awake reads tile coordinates from the "road/pathAll" text resource and spawns a mache prefab on
 * one near the camera, and Update repeats that every _macheRefreshTime seconds. While _targetPos
 * is non-zero, Update also rebuilds a sprite line between the unit and the target on every frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ThreeCountries
{
    public class MapCamManager : MonoBehaviour
    {
        /// <summary>
        /// Countdown in seconds until the next mache spawn. Awake overwrites any serialized value
        /// with _macheRefreshTime.
        /// </summary>
        [SerializeField]
        float macheRefreshTime;
        //移动目标显示物
        //陵旗
        public GameObject lingqiObj;

        public float _macheRefreshTime = 600;
        //获取显示限制的画面里，兵的个数限制
        public int qiangbingMaxCount = 2500;

        /// <summary>
        /// World-space waypoints of the current route. After DrawDottedLine the start point is
        /// gone, and this same list is passed to QiBing.movePos.
        /// </summary>
        public List<Vector3> v3s;
        /// <summary>
        /// Tile coordinates read in Awake, each with z set to 0.
        /// </summary>
        public List<Vector3Int> mcPathAll;//马车
        public int objCount;
        /// <summary>
        /// End of the last drawn route. It stays Vector3.zero until a route is drawn, and any
        /// non-zero value makes Update call DrawLine on every frame.
        /// </summary>
        public Vector3 _targetPos;

        /// <summary>
        /// 陵旗路径预演，给定位置，开始位置至目标位置的间距
        /// </summary>
        /// <param name="targetPos"></param>
        public void clickMove(Vector3 targetPos)
        {
            // The unit is looked up by name on every call. The start tile comes from
            // qiBing.qibingOjb after DoWorldOffset, while the target tile is taken from targetPos
            // without that offset.
            QiBing qiBing = GameObject.Find("qibing0").GetComponent<QiBing>();

            // 清理并重新生成路径点
            if (v3s != null)
            {
                v3s.Clear();
            }
            else
            {
                v3s = new List<Vector3>();
            }

            // 开始坐标
            Vector3 startPos = MapTileManager.Instance.DoWorldOffset(qiBing.qibingOjb.transform.position);
            Vector3Int startV3i = MapTileManager.Instance.DoWorld2Tile(startPos);
            Vector3Int targetV3i = MapTileManager.Instance.DoWorld2Tile(targetPos);

            // 左右移动方案01
            if (startV3i.y == targetV3i.y)
            {
                int difference = startV3i.x - targetV3i.x;
                // The sign is taken from the sign bit of the difference: 3 gives 1, -3 gives -1.
                int sign = (difference >> 31) == 0 ? 1 : -1;
                // Walks every tile from start to target inclusive, giving |difference| + 1 points.
                // For example, x 5 to 2 gives difference 3 and tiles 5,4,3,2, while x 2 to 5 gives
                // -3, sign -1 and tiles 2 through 5. A click on the start tile gives a single
                // point.
                for (int i = 0; i <= Mathf.Abs(difference); i++)
                {
                    Vector3Int nextV3i = startV3i - new Vector3Int(sign * i, 0);
                    Vector3 nextV3 = MapTileManager.Instance.DoTile2World(nextV3i) + new Vector3(0, 0.8f);
                    v3s.Add(nextV3);
                }
            }
            else if (startV3i.x == targetV3i.x)
            {// 上下移动方案02
                // In the same column the rows differ by at least 1, since equal rows took the
                // first branch. A one-row step goes straight, and anything longer bends through
                // the tile from actionPlan2_1.
                int absV = Mathf.Abs(startV3i.y - targetV3i.y);
                if (absV == 1)
                {
                    Vector3 s_pos = MapTileManager.Instance.DoTile2World(startV3i);
                    Vector3 t_pos = MapTileManager.Instance.DoTile2World(targetV3i);
                    v3s.Add(s_pos + new Vector3(0, 0.8f));
                    v3s.Add(t_pos + new Vector3(0, 0.8f));
                }
                else
                {
                    Vector3 s_pos = MapTileManager.Instance.DoTile2World(startV3i);
                    v3s.Add(s_pos + new Vector3(0, 0.8f));
                    Vector3 middle_pos_3 = actionPlan2_1(startV3i, targetV3i);
                    v3s.Add(middle_pos_3 + new Vector3(0, 0.8f));
                    Vector3 t_pos = MapTileManager.Instance.DoTile2World(targetV3i);
                    v3s.Add(t_pos + new Vector3(0, 0.8f));
                }
            }
            else// 斜线移动方案01
            {
                // 先上 再左
                if (-startV3i.y < -targetV3i.y && -startV3i.x > -targetV3i.x)
                {
                    // The conditions compare negated coordinates, so this plan handles start.y >
                    // target.y with start.x < target.x. The next three cover the other sign pairs,
                    // and because both coordinates differ here, exactly one plan runs.
                    v3s = actionPlan3_1(startV3i, targetV3i);
                }
                // 左上下移动
                else if (-startV3i.y > -targetV3i.y && -startV3i.x > -targetV3i.x)
                {
                    // Handles start.y < target.y with start.x < target.x.
                    v3s = actionPlan3_2(startV3i, targetV3i);
                }
                // 右上下移动
                else if (-startV3i.y > -targetV3i.y && -startV3i.x < -targetV3i.x)
                {
                    // Handles start.y < target.y with start.x > target.x.
                    v3s = actionPlan3_3(startV3i, targetV3i);
                }
                // 右上移动
                else if (-startV3i.y < -targetV3i.y && -startV3i.x < -targetV3i.x)
                {
                    // Handles start.y > target.y with start.x > target.x.
                    v3s = actionPlan3_4(startV3i, targetV3i);
                }
            }
            // A diagonal plan returns an empty list when the row difference exceeds twice the
            // column difference. Such clicks draw nothing and never reach movePos.
            if (v3s.Count == 0)
                return;
            // DrawDottedLine removes the start point, so a one-point route, from a click on the
            // start tile, becomes empty. The marker then stays where it was and movePos receives
            // an empty list.
            DrawDottedLine();
            if (v3s.Count > 0)
            {
                lingqiObj.SetActive(true);
                lingqiObj.transform.position = v3s[v3s.Count - 1];
                _targetPos = v3s[v3s.Count - 1];
            }
            //添加自定义路线，清空原来的路线
            qiBing.movePos(v3s);
        }

        /// <summary>
        /// 画虚线
        /// </summary>
        void DrawDottedLine()
        {
            // Removes the previous drawing by name. Object.Destroy takes effect at the end of the
            // frame, so the old and new parents briefly exist together.
            GameObject linesObj = GameObject.Find("DottedLineObjParent");
            if (linesObj != null)
            {
                Destroy(linesObj);
            }
            linesObj = new GameObject("DottedLineObjParent");
            Vector3 startPos = v3s[0];
            
            // One LineRenderer per consecutive pair, so n waypoints give n - 1 segments under the
            // new parent.
            for (int i = 1; i < v3s.Count; i++)
            {
                var line = new GameObject("DottedLineObj");
                line.transform.parent = linesObj.transform;
                var lr = line.AddComponent<LineRenderer>();
                lr.sortingOrder = 98;

                Vector3 range = v3s[i] - startPos;
                // Heading in degrees measured from +y toward +x; for example, a segment along +x
                // gives 90. Rotating by that angle about Vector3.back turns the arrow clockwise so
                // that its local up points along the segment.
                float angle = Mathf.Atan2(range.x, range.y) * Mathf.Rad2Deg;
                lr.positionCount = 2;
                lr.SetPosition(0, startPos);
                lr.SetPosition(1, v3s[i]);

                lr.material = Resources.Load<Material>("Materials/line");
                // _BaseMap_ST holds texture tiling in xy and offset in zw. Setting x tiling to ten
                // times the segment length keeps the dash count per world unit the same on short
                // and long segments.
                lr.material.SetVector("_BaseMap_ST", new Vector4((range).magnitude * 10, 1, 0, 1.02f));

                // Arrows go on each interior waypoint, but not on the final one, where the marker
                // is placed.
                if (i != v3s.Count - 1)
                {
                    // Sorting order, position and rotation are written to the loaded prefab before
                    // Instantiate, so the copy inherits them.
                    GameObject aroow = Resources.Load<GameObject>("icon_jiantou");
                    aroow.GetComponent<SpriteRenderer>().sortingOrder = 99;
                    aroow.transform.position = v3s[i];

                    aroow.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
                    var go = Object.Instantiate<GameObject>(aroow);
                    go.transform.parent = line.transform;
                }

                lr.startWidth = 0.15f;
                lr.endWidth = 0.15f;
                startPos = v3s[i];
            }
            if (v3s.Count > 0)
            {
                // Drops the unit's own starting point, so the list passed on begins with the first
                // step.
                v3s.RemoveAt(0);
            }
        }

        /// <summary>
        /// Rebuilds a sprite line from _targetPos toward the object "qibing0" on each call. The
        /// template "LineObj" is rotated and centred between the two points, then copied into
        /// 2-unit pieces stepping from the target, and a last piece sized to the remainder ends at
        /// the unit.
        /// </summary>
        void DrawLine()
        {
            GameObject linesObj = GameObject.Find("parentLine");
            if (linesObj != null)
            {
                Destroy(linesObj);
            }
            linesObj = new GameObject("parentLine");

            GameObject tarQibing = GameObject.Find("qibing0");
            //起始与终点的差值
            Vector3 difference = tarQibing.transform.position - _targetPos;
            //差距的数量，在长度上相减速度需要除以2
            float num = difference.magnitude / 2;
            //设置角度偏移（sprite方向问题
            float angle = Mathf.Atan2(difference.x, difference.y) * Mathf.Rad2Deg + 90;

            var lineObj = GameObject.Find("LineObj");

            lineObj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
            lineObj.transform.position = difference * 0.5f + tarQibing.transform.position;

            Vector3 temp = _targetPos;
            // Runs while i < distance / 2 - 1. For example, distance 7 gives three 2-unit pieces
            // covering 6 units plus a final 1-unit piece. A distance under 2 skips the loop, and
            // the final piece spans the whole line.
            for (int i = 0; i < num - 1; i++)
            {
                Vector3 nextPos = temp + difference.normalized * 2;
                GameObject parentL = GameObject.Instantiate(lineObj, linesObj.transform);
                var spr = parentL.GetComponent<SpriteRenderer>();
                spr.enabled = true;
                spr.sortingOrder = 100;
                spr.size = new Vector2(2, 0.3f);

                // Each copy keeps the template's rotation and sits at the midpoint of its 2-unit
                // step.
                parentL.transform.position = Vector3.Lerp(nextPos, temp, 0.5f);
                temp = nextPos;
            }

            GameObject go = GameObject.Instantiate(lineObj, linesObj.transform);
            go.transform.position = Vector3.Lerp(tarQibing.transform.position, temp, 0.5f);
            var gospr = go.GetComponent<SpriteRenderer>();
            gospr.size = new Vector2(Vector3.Distance(tarQibing.transform.position, temp), 0.3f);
            gospr.enabled = true;
        }

        /// <summary>
        /// Maps the last decimal digit of difference to an offset: 1 gives 0, 2 and 4 give -1, 3
        /// and 5 give 1, 6 and 8 give -2, 7 and 9 give 2, and 0 gives -3. So 12 acts like 2. C#
        /// remainders keep the sign, so a negative input that is not a multiple of 10 falls to the
        /// default 0.
        /// </summary>
        public int addY(int difference)
        {
            int offsetY = 0;
            switch (difference % 10)
            {
                case 2:
                case 4:
                    offsetY = -1;
                    break;
                case 3:
                case 5:
                    offsetY = 1;
                    break;
                case 6:
                case 8:
                    offsetY = -2;
                    break;
                case 7:
                case 9:
                    offsetY = 2;
                    break;
                case 0:
                    offsetY = -3;
                    break;
                default:
                    break;
            }
            return offsetY;
        }

        /// <summary>
        /// 方案01
        /// </summary>
        /// <returns></returns>
        public Vector3 actionPlan2_1(Vector3Int currV3i, Vector3Int targetV3i)
        {
            // The bend row lies halfway toward the target, rounded away from the start for odd
            // distances, and its column is currV3i.x - addY(distance). For example, (3,2) to (3,7)
            // has distance 5, which is odd, so the row is 2 + 3 = 5. With addY(5) = 1 the bend
            // tile is (2,5).
            Vector3 middle_pos = Vector3.zero;
            int difference_1 = Mathf.Abs(currV3i.y - targetV3i.y);
            // The negations cancel, so this branch is curr.y < target.y and steps up, and the else
            // branch steps down. The half is always whole, so the int cast loses nothing.
            if (-(currV3i.y) > -(targetV3i.y))
            {
                if (difference_1 % 2 == 0)
                {
                    float middleV3Y = -(-currV3i.y - (0.5f) * difference_1);
                    middle_pos = MapTileManager.Instance.DoTile2World(new Vector3Int(-(-currV3i.x + addY(difference_1)), (int)middleV3Y, 0));
                }
                else
                {
                    float middleV3Y = -(-currV3i.y - (0.5f) * (1 + difference_1));
                    middle_pos = MapTileManager.Instance.DoTile2World(new Vector3Int(-(-currV3i.x + addY(difference_1)), (int)middleV3Y, 0));
                }
            }            
            else
            {
                if (difference_1 % 2 == 0)
                {
                    float middleV3Y = -((-currV3i.y) + (0.5f) * difference_1);
                    middle_pos = MapTileManager.Instance.DoTile2World(new Vector3Int(-(-currV3i.x + addY(difference_1)), (int)middleV3Y, 0));
                }
                else
                {
                    float middleV3Y = -((-currV3i.y) + (0.5f) * (1 + difference_1));
                    middle_pos = MapTileManager.Instance.DoTile2World(new Vector3Int(-(-currV3i.x + addY(difference_1)), (int)middleV3Y, 0));
                }
            }

            return middle_pos;
        }

        /// <summary>
        /// 方案02
        /// </summary>
        /// <param name="currV3i"></param>
        /// <param name="targetV3i"></param>
        /// <returns></returns>
        public List<Vector3> actionPlan2_2(Vector3Int currV3i, Vector3Int targetV3i)
        {
            int absV = Mathf.Abs(currV3i.x - targetV3i.x);
            int num = (absV >> 1) % 10 - 1;
            List<Vector3> list = new List<Vector3>();
            for (int i = 0; i < num; i++)
            {
            }
            return list;
        }
        //先上下，再左右
        //绝对值左右
        //差值上下
        public List<Vector3> actionPlan3_1(Vector3Int currV3i, Vector3Int targetV3i)
        {
            // Rows that differ by exactly twice the columns go straight to the target. Flatter
            // routes bend at a tile on the target row, and steeper ones return an empty list.
            int difference_x = Mathf.Abs(currV3i.x - targetV3i.x);
            int difference_y = Mathf.Abs(currV3i.y - targetV3i.y);
            List<Vector3> v3s = new List<Vector3>();
            if (difference_y == difference_x * 2)
            {
                //原点
                v3s.Add(MapTileManager.Instance.DoTile2World(currV3i) + new Vector3(0, 0.8f));
                //目标点
                v3s.Add(MapTileManager.Instance.DoTile2World(targetV3i) + new Vector3(0, 0.8f));
            }
            else if (difference_y < difference_x * 2)
            {
                // The bend column is start.x plus half the row difference, rounded up when odd. It
                // is reduced by one when an odd start row meets an even target row. For example,
                // (1,5) to (4,2): difference 3 gives 1 + 2 = 3, then 2, so the bend is (2,2).
                int length = 0;

                if (difference_y % 2 == 0)
                {
                    //原点
                    //差值的一半
                    length = -(int)(-currV3i.x - difference_y * 0.5f);
                }
                else
                {
                    length = -(int)(-currV3i.x - (difference_y + 1) * 0.5f);

                    if (currV3i.y % 2 != 0 && targetV3i.y % 2 == 0)
                    {
                        length -= 1;
                    }
                }
                //长度点
                Vector3 currV3 = MapTileManager.Instance.DoTile2World(currV3i);
                v3s.Add(currV3 + new Vector3(0, 0.8f));
                Vector3Int middle_pos_3 = new Vector3Int(length, targetV3i.y);
                Vector3 middle_world_pos_3 = MapTileManager.Instance.DoTile2World(middle_pos_3);
                v3s.Add(middle_world_pos_3 + new Vector3(0, 0.8f));
                // When the bend already is the target, the target is not added a second time.
                if (middle_pos_3 != targetV3i)
                {
                    //目标点
                    Vector3 t_pos = MapTileManager.Instance.DoTile2World(targetV3i);
                    v3s.Add(t_pos + new Vector3(0, 0.8f));
                }
            }
            return v3s;
        }

        //左上下,差值一半，或者1/2位置绝对值
        //二倍关系不等式，调整绝对值
        public List<Vector3> actionPlan3_2(Vector3Int currV3i, Vector3Int targetV3i)
        {
            // Uses the same steps and formulas as actionPlan3_1. For example, (0,2) to (4,6):
            // difference 4 is even, the bend is (2,6), then comes the target (4,6).
            int diffX = Mathf.Abs(currV3i.x - targetV3i.x);
            int diffY = Mathf.Abs(currV3i.y - targetV3i.y);
            List<Vector3> v3s = new List<Vector3>();
            if (diffY == diffX * 2)
            {
                //原点
                v3s.Add(MapTileManager.Instance.DoTile2World(currV3i) + new Vector3(0, 0.8f));
                //目标点
                v3s.Add(MapTileManager.Instance.DoTile2World(targetV3i) + new Vector3(0, 0.8f));
            }
            else if (diffY < diffX * 2)
            {
                int length = 0;

                if (diffY % 2 == 0)
                {
                    //原点
                    length = -(int)(-currV3i.x - 0.5f * diffY);
                }
                else
                {
                    length = -(int)(-currV3i.x - 0.5f * (diffY + 1));
                    if (currV3i.y % 2 != 0 && targetV3i.y % 2 == 0)
                    {
                        length -= 1;
                    }
                }
                //长度点
                Vector3 currV3 = MapTileManager.Instance.DoTile2World(currV3i);
                v3s.Add(currV3 + new Vector3(0, 0.8f));
                Vector3Int middle_pos_3 = new Vector3Int(length, targetV3i.y);
                Vector3 middle_world_pos_3 = MapTileManager.Instance.DoTile2World(middle_pos_3);
                v3s.Add(middle_world_pos_3 + new Vector3(0, 0.8f));
                if (middle_pos_3 != targetV3i)
                {
                    //目标点
                    Vector3 t_pos = MapTileManager.Instance.DoTile2World(targetV3i);
                    v3s.Add(t_pos + new Vector3(0, 0.8f));
                }
            }
            return v3s;
        }

        //右上下
        //绝对值左右
        //差值上下
        //绝对值（y值减x值的绝对值） 在差值（y 值的差值 大于 x 值的差值）
        public List<Vector3> actionPlan3_3(Vector3Int currV3i, Vector3Int targetV3i)
        {
            // The bend column moves the other way: start.x minus half the row difference, and the
            // parity fix adds one instead of subtracting. For example, (5,1) to (1,4): difference
            // 3 is odd, 5 - 2 = 3, and odd row 1 meeting even row 4 makes it 4, so the bend is
            // (4,4).
            int difference_x = Mathf.Abs(currV3i.x - targetV3i.x);
            int difference_y = Mathf.Abs(currV3i.y - targetV3i.y);
            List<Vector3> v3s = new List<Vector3>();
            if (difference_y == difference_x * 2)
            {
                //原点
                v3s.Add(MapTileManager.Instance.DoTile2World(currV3i) + new Vector3(0, 0.8f));
                //目标点
                v3s.Add(MapTileManager.Instance.DoTile2World(targetV3i) + new Vector3(0, 0.8f));
            }
            else if (difference_y < difference_x * 2)
            {
                int length = 0;

                if (difference_y % 2 == 0)
                {
                    //原点
                    //差值的一半
                    length = -(int)(-currV3i.x + difference_y * 0.5f);
                }
                else
                {
                    length = -(int)(-currV3i.x + (difference_y + 1) * 0.5f);

                    if (currV3i.y % 2 != 0 && targetV3i.y % 2 == 0)
                    {
                        length += 1;
                    }
                }

                //长度点
                Vector3 currV3 = MapTileManager.Instance.DoTile2World(currV3i);
                v3s.Add(currV3 + new Vector3(0, 0.8f));
                Vector3Int middle_pos_3 = new Vector3Int(length, targetV3i.y);
                Vector3 middle_world_pos_3 = MapTileManager.Instance.DoTile2World(middle_pos_3);
                v3s.Add(middle_world_pos_3 + new Vector3(0, 0.8f));
                if (middle_pos_3 != targetV3i)
                {
                    //目标点
                    Vector3 t_pos = MapTileManager.Instance.DoTile2World(targetV3i);
                    v3s.Add(t_pos + new Vector3(0, 0.8f));
                }
            }
            return v3s;
        }

        //右上
        public List<Vector3> actionPlan3_4(Vector3Int currV3i, Vector3Int targetV3i)
        {
            // Uses the same formulas as actionPlan3_3.
            int difference_x = Mathf.Abs(currV3i.x - targetV3i.x);
            int difference_y = Mathf.Abs(currV3i.y - targetV3i.y);
            List<Vector3> v3s = new List<Vector3>();
            if (difference_y == difference_x * 2)
            {
                //原点
                v3s.Add(MapTileManager.Instance.DoTile2World(currV3i) + new Vector3(0, 0.8f));
                //目标点
                v3s.Add(MapTileManager.Instance.DoTile2World(targetV3i) + new Vector3(0, 0.8f));
            }
            else if (difference_y < difference_x * 2)
            {

                int length = 0;

                if (difference_y % 2 == 0)
                {
                    //原点
                    //差值的一半
                    length = -(int)(-currV3i.x + difference_y * 0.5f);
                }
                else
                {
                    length = -(int)(-currV3i.x + (difference_y + 1) * 0.5f);
                    if (currV3i.y % 2 != 0 && targetV3i.y % 2 == 0)
                    {
                        length += 1;
                    }
                }

                //长度点
                Vector3 currV3 = MapTileManager.Instance.DoTile2World(currV3i);
                v3s.Add(currV3 + new Vector3(0, 0.8f));
                Vector3Int middle_pos_3 = new Vector3Int(length, targetV3i.y);
                Vector3 middle_world_pos_3 = MapTileManager.Instance.DoTile2World(middle_pos_3);
                v3s.Add(middle_world_pos_3 + new Vector3(0, 0.8f));
                if (middle_pos_3 != targetV3i)
                {
                    //目标点
                    Vector3 t_pos = MapTileManager.Instance.DoTile2World(targetV3i);
                    v3s.Add(t_pos + new Vector3(0, 0.8f));
                }
            }
            return v3s;
        }

        /// <summary>
        /// Spawns one mache on a random path tile within 9 columns and 4 rows of the camera's tile.
        /// Nothing spawns when no tile qualifies. The int overload of Random.Range excludes its
        /// upper bound, so the index is always valid.
        /// </summary>
        void CreateMache()
        {
            List<Vector3Int> macheList = new List<Vector3Int>();
            //20个之内的坐标
            for (int i = 0; i < mcPathAll.Count; i++)
            {
                Vector3Int cameraV3i = MapTileManager.Instance.DoWorld2Tile(Camera.main.transform.position);

                if (Mathf.Abs(mcPathAll[i].x - cameraV3i.x) < 10)
                {
                    if (Mathf.Abs(mcPathAll[i].y - cameraV3i.y) < 5)
                    {
                        macheList.Add(mcPathAll[i]);
                    }
                }
            }
            if (macheList.Count > 0)
            {
                mache m = Instantiate(Resources.Load<mache>("Prefabs/mache"));
                int b = UnityEngine.Random.Range(0, macheList.Count);
                m.createPath(macheList[b]);
            }
        }


        private void Awake()
        {
            mcPathAll = new List<Vector3Int>();
            TextAsset txt = Resources.Load<TextAsset>("road/pathAll");
            if (txt)
            {
                // Splits on each character of Environment.NewLine, so CRLF text leaves empty
                // entries, which the next check skips.
                string[] temp = txt.text.Split(System.Environment.NewLine.ToCharArray());
                for (int i = 0; i < temp.Length; i++)
                {
                    if (string.IsNullOrEmpty(temp[i]))
                        continue;
                    // Each non-empty line must contain a '.', because everything from the first
                    // one onward is cut and the rest is read as x,y. For example, "12,34.5" gives
                    // (12,34). A part that fails TryParse becomes 0.
                    temp[i] = temp[i].Remove(temp[i].IndexOf('.'), temp[i].Length - temp[i].IndexOf('.'));
                    var strs = temp[i].Split(',');
                    int x;
                    int.TryParse(strs[0], out x);
                    int y;
                    int.TryParse(strs[1], out y);
                    Vector3Int v3 = new Vector3Int(x, y, 0);
                    mcPathAll.Add(v3);
                }
            }

            // Spawns one mache immediately, then starts the countdown at the full interval.
            CreateMache();
            macheRefreshTime = _macheRefreshTime;
        }

        // Update is called once per frame
        void Update()
        {
            // The spawn timer runs only while MapTileManager.Instance exists. On expiry it resets
            // to the full interval instead of carrying over the overshoot.
            if (MapTileManager.Instance != null)
            {
                macheRefreshTime -= Time.deltaTime;
                if (macheRefreshTime <= 0)
                {
                    macheRefreshTime = _macheRefreshTime;
                    CreateMache();
                }
            }
            // Hides the marker whenever the route list exists and is empty.
            if (v3s != null)
            {
                if (v3s.Count == 0)
                    lingqiObj.SetActive(false);
            }
            // Vector3 != is Unity's approximate comparison. Once a target is set, DrawLine
            // rebuilds all its objects on every frame.
            if (_targetPos != Vector3.zero)
            {
                DrawLine();
            }
        }
    }
}
