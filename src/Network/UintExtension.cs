using GameScene;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// GameConnection calls UintToVector on a packed tile position (pos.UintToVector()); the split
    /// itself is GameScene.ArmyMethods.UintToVector (x in the high 16 bits, y in the low ones).
    /// </summary>
    public static class UintExtension
    {
        public static Vector2Int UintToVector(this uint pos)
        {
            return ArmyMethods.UintToVector(pos);
        }
    }
}
