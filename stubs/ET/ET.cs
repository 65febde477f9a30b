// Stands in for the ET framework's namespace, which MapLayerFile.cs names in a `using` and uses nothing
// from.
namespace ET { }
