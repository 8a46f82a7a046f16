using System;
using Xunit;

public class BuildTests
{
    /// <summary>ItemPickup rolls between armorPlating and weaponReactor: every type must lie there.</summary>
    [Fact]
    public void ItemPickupRollReachesEveryType()
    {
        foreach (ItemPickupType t in Enum.GetValues(typeof(ItemPickupType)))
            Assert.InRange((int)t, (int)ItemPickupType.armorPlating, (int)ItemPickupType.weaponReactor);
    }
}
