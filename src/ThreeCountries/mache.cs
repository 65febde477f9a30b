/*
 * Places a cart on a route read from a text resource and turns its animator toward the next
 * waypoint. createPath loads the route for a grid position, cuts it at a random point, possibly
 * reversing it, and moves the object to the new start. movePos instead swaps in a ready-made list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace ThreeCountries
{
    public class mache : MonoBehaviour
    {
        public Animator anim;
        public List<Vector3> posList;
        public GameObject macheOjb;
        public float step;
        public int start;

        public void createPath(Vector3Int pos)
        {
            if (posList == null)
            {
                posList = new List<Vector3>();   
            }
            else
            {
                posList.Clear();
            }
            // The resource name is built from the position, e.g. (12, 7, 0) loads "road/12,7"; if
            // the resource is missing, the list stays empty.
            TextAsset text = Resources.Load<TextAsset>("road/" + pos.x+","+pos.y);
            if (text)
            {
                Singleton<MapTileManager>.Instance.DoOutPutLog("读取成功", text.ToString());
                // Splits on carriage return and line feed separately, so CRLF text yields empty
                // entries, which the check below skips; each remaining line must contain a comma,
                // and a value that fails to parse becomes 0.
                string[] lines = text.text.Split("\r\n".ToCharArray());
                for (int i = 0; i < lines.Length; ++i)
                {
                    if (!String.IsNullOrEmpty(lines[i]))
                    {
                        string[] arry = lines[i].Split(',');
                        float x;
                        float.TryParse(arry[0], out x);
                        float y;
                        float.TryParse(arry[1], out y);
                        posList.Add(new Vector3(x, y));
                    }
                }
            }
            // Random start in [0, count). Past the midpoint the route is reversed and cut from the
            // other end: 10 points with num 7 are reversed and lose 3, so the route starts at
            // original point 6 and heads toward point 0. An empty route gives 0 and nothing is
            // cut.
            int num = UnityEngine.Random.Range(0, posList.Count);
            if (num > posList.Count/2)
            {
                posList.Reverse();
                num = posList.Count - num;
            }
            posList.RemoveRange(0, num);
            // Facing needs two points, so a route of one point or none leaves the cart hidden.
            if (posList.Count > 1)
            {
                macheOjb.SetActive(false);
                DoChangeDir(posList[0], posList[1]);
                this.transform.position = posList[0];
                macheOjb.SetActive(true);
            }
            else
            {
                macheOjb.SetActive(false);
            }
        }

        public void movePos(List<Vector3> targetPos)
        {
            if (posList == null)
            {
                posList = new List<Vector3>();
            }
            else
            {
                // Empties the previous list object before taking the caller's list itself, so
                // anything else holding the old list sees it cleared.
                posList.Clear();
            }
            posList = targetPos;
            macheOjb.SetActive(true);
          
        }

        private void DoChangeDir(Vector3 currPos, Vector3 targetPos)
        {
            // Same flipped-y angle as QiBing. Near 0 → 3, 15..75 → 4, near 90 (target below) → 5,
            // 105..165 → 6, near ±180 → 7, -165..-105 → 8, near -90 (target above) → 1, -75..-15 →
            // 2. Identical points give angle 0 and code 3.
            float angle = Mathf.Atan2(currPos.y- targetPos.y, targetPos.x - currPos.x) * Mathf.Rad2Deg;

            if ((angle >= 0 && angle < 15) || (angle > -15 && angle < 0))
            {
                anim.SetInteger("dir", 3);
                return;
            }

            if ((angle > 165 && angle <= 180) || (angle >= -180 && angle < -165))
            {
                anim.SetInteger("dir", 7);
                return;
            }

            if (angle >= 15 && angle <= 75)
            {
                anim.SetInteger("dir", 4);
                return;
            }

            if (angle > 75 && angle < 105)
            {
                anim.SetInteger("dir", 5);
                return;
            }

            if (angle >= 105 && angle <= 165)
            {
                anim.SetInteger("dir", 6);
                return;
            }

            if (angle >= -75 && angle <= -15)
            {
                anim.SetInteger("dir", 2);
                return;
            }

            if (angle > -105 && angle < -75)
            {
                anim.SetInteger("dir", 1);
                return;
            }

            if (angle >= -165 && angle <= -105)
            {
                anim.SetInteger("dir", 8);
                return;
            }
        }
        // Update is called once per frame
        void Update()
        {
          
        }
    }
}
