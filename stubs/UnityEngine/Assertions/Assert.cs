// Stands in for Unity's UnityEngine.Assertions namespace: src/Network/Connection.cs imports it and uses
// nothing from it, so the namespace only has to exist.
namespace UnityEngine.Assertions { }
