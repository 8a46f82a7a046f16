/*
 * A shield upgrade whose recharge rate is half its level, truncated (level 3 gives 1), and whose
 * display name is cached each time it is installed.
 */
using Microsoft.Xna.Framework;

public class ShieldRecharger
{
  public int level;
  public int rechargeRate;

  string toString;

  public ShieldRecharger(int level)
  {
    Install(level);
  }

  public void Install(int level)
  {
    this.level = level;
    Install();
  }

  public void Install()
  {
    rechargeRate = (int)((float)level * 0.5f);
    CreateString();
  }

  void CreateString()
  {
    toString = ("Shield Recharger" + " [" + level + "]");
  }

  public override string ToString()
  {
    return toString;
  }
}
