/// <summary>
/// Spawning pool IDs of the three starter weapons, in weapon slot order (SpawningPool\cppn2..4).
/// </summary>
public enum CPPNsp { FIREPLUME = 2, FIREFLYGLOW = 3, XWING = 4 };
