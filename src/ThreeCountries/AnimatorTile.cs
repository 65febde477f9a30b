/*
 * Declares an empty serializable TileBase subclass that adds no members.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace ThreeCountries
{
    [System.Serializable]
    public class AnimatorTile : TileBase
    {
        
    }
}
