// Stands in for the ET framework's namespace, which MapLayerFile.cs names in a `using` and uses nothing
// from. C# only knows a namespace that holds a type, hence the one empty marker class.
namespace ET
{
    internal static class NamespaceMarker { }
}
