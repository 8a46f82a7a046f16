using Microsoft.Xna.Framework;

/// <summary>
/// A pirate station's EMP weapon. When the player comes within blastRadius of the station and the
/// weapon has cooled down, it fires one EmpBlast: a ring that grows from the station's shield out to
/// blastRadius, damaging and pushing the player while inside it.
/// </summary>
public class EmpBlaster
{
    PirateStation owner;
    EmpBlast empBlast;

    public float blastRadius = 40000f;
    static float baseBlastRadius = 40000f;
    static float cooldown = 6000f;
    static float blastTtl = 1000f;
    float cooldownTimer;
    /// <summary>
    /// The blast hits on every update the player is inside it, so its damage is small: half the
    /// station's level a hit.
    /// </summary>
    int damage;

    public EmpBlaster(PirateStation owner)
    {
        this.owner = owner;
        empBlast = new EmpBlast(owner);
    }

    public void Spawn(PirateStation owner)
    {
        this.owner = owner;
        empBlast.active = false;
        cooldownTimer = 0f;

        // Range grows with level up to level 100, as the alien point defence's does: level 20 gives
        // 50000, level 100 or more 90000.
        float amount = MathHelper.Clamp((float)owner.level / 100f, 0f, 1f);
        blastRadius = baseBlastRadius + MathHelper.Lerp(0f, 50000f, amount);

        damage = owner.level / 2;
        if (damage < 1)
        {
            damage = 1;
        }
    }

    public void Update()
    {
        if (empBlast.active)
        {
            empBlast.Update();
        }

        // Like the point defence, the timer stops at cooldown so the next fire is immediate.
        if (cooldownTimer < cooldown)
        {
            cooldownTimer += Globals.timeElapsed;
            return;
        }

        if (Globals.player.active && Vector3.Distance(Globals.player.position, owner.position) < blastRadius)
        {
            empBlast.Spawn(owner.position, PirateStation.shieldScale, blastRadius, blastTtl, damage);
            SoundManager.EmpBlast(owner.sectorX, owner.sectorZ);
            cooldownTimer = 0f;
        }
    }

    public void Draw()
    {
        if (empBlast.active)
        {
            empBlast.Draw();
        }
    }
}
