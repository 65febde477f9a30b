// Stand-in for Bounds.IntersectRay, which UnitManager uses to clip march lines to the screen (Unity is not
// on this machine; README, "Stand-ins"): the slab test, as Unity computes it.
using System;

namespace UnityEngine
{
    public partial struct Bounds
    {
        public bool IntersectRay(Ray ray)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            Vector3 min = this.min, max = this.max, o = ray.origin, d = ray.direction;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            return tMax >= 0f;
        }
    }
}
