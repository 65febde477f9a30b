namespace BriefObject
{
    /// <summary>Army states as the HUD compares them with Army.state (the values of GameScene.EArmyStatus).</summary>
    public enum ArmyState : byte
    {
        Returning = (byte)GameScene.EArmyStatus.Back,
    }
}
