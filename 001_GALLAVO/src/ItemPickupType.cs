    /// <summary>
    /// Item pickup kinds: shield generator and repair, armor and hull plating and repair, and a
    /// weapon reactor.
    /// </summary>
    public enum ItemPickupType { shieldGenerator, shieldRepair, armorPlating, armorRepair, hullPlating, hullRepair, weaponReactor }
