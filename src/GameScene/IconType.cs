namespace GameScene
{
    /// <summary>
    /// Kinds of building icon, compared with GridInfo.GetBuildType() (the grid's type) by
    /// SceneManager.SelectGrid. Int constants, because DynamicEffectManager reads the same value
    /// as a plain int. Type 1 (DouShou) always has the 11-tile city footprint; 2 and 3 are the
    /// main and manor cities, framed like DouShou while upgrading; 4 carries an NpcCityType.
    /// </summary>
    public static class IconType
    {
        public const int DouShou = 1;
        public const int MainZhou = 2;
        public const int ManorZhou = 3;
        public const int NpcCity = 4;
    }

    public static class GridInfoExt
    {
        /// <summary>The grid's building type (GridInfo.type), 0 for a null grid: UnitManager keeps null entries.</summary>
        public static int GetBuildType(this GridInfo info)
        {
            return GridInfoMethods.GetBuildType(info);
        }
    }
}
