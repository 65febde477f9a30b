// Stand-in for UnityEngine.Animator's integer parameters, as src/ThreeCountries and MapUnit call them (Unity
// is not on this machine; README, "Stand-ins"). Parameters are kept by name; no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator
    {
        readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => m_Integers[name] = value;
        public int GetInteger(string name) => m_Integers.TryGetValue(name, out int v) ? v : 0;
    }
}
