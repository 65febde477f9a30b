/*
 * Walks a unit along a waypoint list each frame and passes its heading to the animator. While it
 * moves, the "dir" parameter is 20 plus a direction code; once the list is empty, it is the bare
 * code. On Start, qibingOjb is registered with MapTileManager. After any movement, the manager is
 * asked once to redraw masks when the unit comes to rest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ThreeCountries
{
    public class QiBing : MonoBehaviour
    {
        public Animator anim;
        public List<Vector3> posList;
        public GameObject qibingOjb;
        public float step;
        public int dir;
        private bool updateMask = false;
        // Use this for initialization
        void Start()
        {
            Singleton<MapTileManager>.Instance.AddMarchShadow(qibingOjb);
            updateMask = true;
        }

        public void movePos(List<Vector3> targetPos)
        {
            if (posList == null)
            {
                posList = new List<Vector3>();
            }
            // Keeps the caller's list itself, so waypoints removed here also disappear from the
            // caller's list.
            posList = targetPos;
          
        }

        // Update is called once per frame
        void Update()
        {

            if (posList != null && posList.Count > 0)
            {
                Vector3 tarpos = posList[0];
                Vector3 offset = tarpos - this.transform.position;
                // Within 0.001 of the waypoint counts as arrived: the waypoint is dropped and the
                // next one, if any, becomes the target in this same frame.
                if (Mathf.Abs(offset.x) < 0.001f && Mathf.Abs(offset.y) < 0.001f)
                {
                    posList.RemoveAt(0);
                    // 寻路走完  播放打法动画
                    if(0 == posList.Count)
                    {
                        anim.SetInteger("dir", dir);
                        return;
                    }
                    else
                    {
                        tarpos = posList[0];
                    }
                  
                }
                else
                {
                    // Within 0.01 the unit snaps onto the waypoint and stops for this frame; the
                    // next frame then sees it as arrived.
                    if (Mathf.Abs(offset.x) < 0.01f && Mathf.Abs(offset.y) < 0.01f)
                    {
                      
                        transform.position = tarpos;
                        return;
                    }
                }
                // The angle is measured with y flipped, so a target straight below gives 90 and
                // one straight right gives 0; angles in the gaps between the bands below, such as
                // 30 to 45, leave dir at its previous value.
                float angle = Mathf.Atan2(this.transform.position.y - tarpos.y, tarpos.x - this.transform.position.x) * Mathf.Rad2Deg;
                if (angle >= -15 && angle < 30)
                {
                    dir = 5;
                }
                else if (angle >= 45 && angle <= 90)
                {
                    dir = 6;
                }
                else if (angle >= -70 && angle <= -20)
                {
                    dir = 4;
                }
                else if (angle >= 100 && angle <= 160)
                {
                    dir = 1;
                }
                else if (angle >= -150 && angle <= -90)
                {
                    dir = 3;
                }
                else if ((angle >= -180 && angle < -160) || (angle > 160 && angle <= 180))
                {
                    dir = 2;
                }
                int fix = 20;
                anim.SetInteger("dir", fix + dir);
                this.transform.position = Vector3.MoveTowards(this.transform.position, tarpos, step);
                updateMask = true;
            }
            else
            {
                anim.SetInteger("dir", dir);
                if (updateMask)
                {
                    int index = 0;
                    // A name that is not an integer leaves index 0, which still triggers a redraw
                    // while any object is tracked.
                    int.TryParse(this.qibingOjb.name, out index);
                    Singleton<MapTileManager>.Instance.DoUpdateAllMask(index);
                    updateMask = false;
                }
            }
        }
    }
}
