namespace Network
{
    /// <summary>
    /// Values of MapInfo.map_grid.grid_type as GameConnection.handleMapInfo compares them. Declared
    /// in namespace Network so that it wins over GameScene.GridType there (which has other member
    /// names). The values follow GameScene/GridInfoMethods.ConvertFrom: 1 is a player's main city
    /// with its full footprint; 2 and 3 are the counties whose footprint exists only while
    /// city_grade or city_grade_time is set (which of 2 and 3 is farm and which gold is a guess;
    /// both are treated alike).
    /// </summary>
    public enum GridType
    {
        GridTypeCenter = 1,
        GridTypeFarmCounty = 2,
        GridTypeGoldCounty = 3,
    }
}
