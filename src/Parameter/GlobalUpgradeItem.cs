namespace Parameter
{
    /// <summary>The bonuses that the global upgrade options give.</summary>
    public enum GlobalUpgradeItem
    {
        KillGoldBonus,
        EarlyCall,
        EnemyDebuffDurationCutOffPercentage,
        SpecialWeaponCoolDownCutOffPercentage
    }
}
