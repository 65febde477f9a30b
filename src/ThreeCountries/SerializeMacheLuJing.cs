/*
 * Stores a list of Vector3 positions as a ScriptableObject asset; the list starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ThreeCountries
{
    public class SerializeMacheLuJing : ScriptableObject
    {
        public List<Vector3> poss = new List<Vector3>();
    }
}
