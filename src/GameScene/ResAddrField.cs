namespace GameScene
{
    /// <summary>
    /// Column indices of a row of the Lua config Data/ConfigData/Resources, as ResAddrInfo reads
    /// them. Column 3 is the resource kind ("106" is a resource building, UnitManager.OnUpdate).
    /// </summary>
    public enum ResAddrField
    {
        Id = 1,
        Type = 3,
        Level = 4,
        Desc = 5,
    }
}
