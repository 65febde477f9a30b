/*
 * Random percentage rolls: Range(0,100) gives 0 to 99, so per 30 is true 30% of the time.
 */
using UnityEngine;

public class MathEx
{
    public static bool PercentageI(int per)
    {
        if (per < 0)
            return false;
        return Random.Range(0, 100) < per;
    }

    public static bool PercentageF(float per)
    {
        if (per < 0)
            return false;
        return Random.Range(0.0f, 1.0f) < per;
    }
}
