namespace GameScene
{
    /// <summary>
    /// Indices of the fields of a resource-address config row (the Lua module
    /// Data/ConfigData/Resources), read by ResAddrInfo.ConvertLuaTable. UnitManager reads index 3 of
    /// the same row as the type ("106"); the other indices are not known from any file: they are guesses.
    /// </summary>
    public enum ResAddrField
    {
        Id = 1,
        Type = 3,
        Level = 4,
        Desc = 5,
    }
}
