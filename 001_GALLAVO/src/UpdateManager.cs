using Microsoft.Xna.Framework;

/// <summary>
/// Each method walks one global list and calls Update only on entries whose active flag is set.
/// Inactive entries stay in their list and are skipped, not removed.
/// </summary>
public static class UpdateManager
{
	/* 
	 * Each class that has a separate update function should have an
	 * associated update method here.
	 * 
	 **/
	public static void UpdateJumpGates()
	{
		// Same pattern for every list below. The foreach gives each active entry at most one
		// Update per call, in list order.
		foreach (JumpGate jumpGate in Globals.jumpGateList)
		{
            if (jumpGate.active)
            {
                jumpGate.Update();
            }
		}
	}
	
	public static void UpdateAlienMotherShips()
	{
		foreach (CapitalShip alienMotherShip in Globals.capitalShipList)
		{
            if (alienMotherShip.active)
            {
                alienMotherShip.Update();
            }
		}
	}
	
	public static void UpdateSpaceBlobs()
	{
		foreach (SpaceBlob spaceBlob in Globals.spaceBlobList)
		{
            if (spaceBlob.active)
            {
                spaceBlob.Update();
            }
		}
	}

    public static void UpdateSpaceBlobProjectiles()
    {
        foreach (SpaceBlobProjectile projectile in Globals.spaceBlobProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }
    }

	public static void UpdatePickups()
	{
		foreach (WeaponPickup weaponPickup in Globals.weaponPickupList)
		{
            if (weaponPickup.active)
            {
                weaponPickup.Update();
            }
		}
		// Pickups live in two separate lists: weapon pickups update before item pickups.
		foreach (ItemPickup itemPickup in Globals.itemPickupList)
		{
            if (itemPickup.active)
            {
                itemPickup.Update();
            }
		}
	}
	
	public static void UpdateAlienStations()
	{
		foreach (AlienStation station in Globals.alienStationList)
		{
            if (station.active)
            {
                station.Update();
            }
		}
	}
	
	public static void UpdatePirateStations()
	{
		foreach (PirateStation station in Globals.pirateStationList)
		{
            if (station.active)
            {
                station.Update();
            }
		}
	}
	
	public static void UpdateStations()
	{
		foreach (Station station in Globals.stationList)
		{
            if (station.active)
            {
                station.Update();
            }
		}
	}
	
	public static void UpdateNPCShips()
	{
		foreach (NPCShip npcShip in Globals.npcShipList)
		{
            if (npcShip.active)
            {
                npcShip.Update();
            }
		}
	}

    public static void UpdateRepairDrones()
    {
        foreach (RepairDrone drone in Globals.repairDroneList)
        {
            if (drone.active)
            {
                drone.Update();
            }
        }
    }

	public static void UpdateGeonoids()
	{
		foreach (Geonoid geonoidShip in Globals.geonoidList)
		{
            if (geonoidShip.active)
            {
                geonoidShip.Update();
            }
		}
	}
	
	public static void UpdateAlienShips()
	{
		foreach (AlienShip alienShip in Globals.alienShipList)
		{
            if (alienShip.active)
            {
                alienShip.Update();
            }
		}
	}
	
	public static void UpdateAlienSuperElites()
	{
        foreach (AlienSuperElite alienSuperElite in Globals.alienSuperEliteList)
		{
            if (alienSuperElite.active)
            {
                alienSuperElite.Update();
            }
		}
	}
	
	public static void UpdateAlienDrones()
	{
		foreach (AlienDrone alienDrone in Globals.alienDroneList)
		{
            if (alienDrone.active)
            {
                alienDrone.Update();
            }
		}
	}
	
	public static void UpdatePirateShips()
	{
		foreach (PirateShip pirateShip in Globals.pirateShipList)
		{
            if (pirateShip.active)
            {
                pirateShip.Update();
            }
		}
	}

    /// <summary>
    /// Both starfields update every call with no active check, so both fields must be assigned
    /// before the first frame.
    /// </summary>
    public static void UpdateStarfields()
    {
        Globals.texturedStarField1.Update();
        Globals.texturedStarField2.Update();
    }

    public static void UpdatePlanets()
    {
        foreach (Planet planet in Globals.planetList)
        {
            if (planet.active)
            {
                planet.Update();
            }
        }
    }

    public static void UpdateAsteroidFields()
    {
        foreach (AsteroidField asteroidField in Globals.asteroidFieldList)
        {
            if (asteroidField.active)
            {
                asteroidField.Update();
            }
        }       
    }

    public static void UpdateAsteroids()
    {
        foreach (Asteroid asteroid in Globals.asteroidList)
        {
            if (asteroid.active)
            {
                asteroid.Update();
            }
        }      
    }

    public static void UpdateNebulaWisps()
    {
        foreach (NebulaWisp entity in Globals.nebulaWispList)
        {
            if (entity.active)
            {
                entity.Update();
            }
        }
    }

    // Update Projectiles (Player Character)
    public static void UpdatePlayerProjectiles()
    {
        // Only the local player's projectiles. Other players' projectiles and warheads have their
        // own lists and methods below.
        foreach (CPPNProjectile projectile in Globals.playerProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }        
    }

    public static void UpdatePlayerWarheads()
    {
        foreach (Warhead warhead in Globals.playerWarheadList)
        {
            if (warhead.active)
            {
                warhead.Update();
            }
        }
    }

    // Update Other Players and their Projectiles
    public static void UpdateOtherPlayers()
    {
        // Remote players and their shots are kept apart from the local player, so each group can
        // be updated or skipped on its own.
        foreach (OtherPlayer player in Globals.otherPlayerList)
        {
            if (player.active)
            {
                player.Update();
            }
        }
    }

    public static void UpdateOtherPlayerProjectiles()
    {
        foreach (OtherPlayerCPPNProjectile projectile in Globals.otherPlayerProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }
    }

    public static void UpdateOtherPlayerWarheads()
    {
        foreach (OtherPlayerWarhead warhead in Globals.otherPlayerWarheadList)
        {
            if (warhead.active)
            {
                warhead.Update();
            }
        }
    }

    public static void UpdateAlienProjectiles()
    {
        foreach (AlienProjectile projectile in Globals.alienProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }       
    }

    public static void UpdatePirateProjectiles()
    {
        foreach (PirateProjectile projectile in Globals.pirateProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }       
    }

    public static void UpdateGeonoidProjectiles()
    {
        foreach (GeonoidProjectile projectile in Globals.geonoidProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }       
    }

    public static void UpdateNPCProjectiles()
    {
        foreach (NPCProjectile projectile in Globals.npcProjectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }       
    }

    /// <summary>
    /// Impacts, explosions, vortexes, floating text and chat bubbles use the same active flag, so
    /// visual effects follow the same lifetime rule as ships.
    /// </summary>
    public static void UpdateImpacts()
    {
        foreach (ProjectileImpact impact in Globals.impactList)
        {
            if (impact.active)
            {
                impact.Update();
            }
        }
    }

    public static void UpdateExplosions()
    {
        foreach (Explosion explosion in Globals.explosionList)
        {
            if (explosion.active)
            {
                explosion.Update();
            }
        }
    }

    public static void UpdateBigExplosions()
    {
        foreach (BigExplosion bigExplosion in Globals.bigExplosionList)
        {
            if (bigExplosion.active)
            {
                bigExplosion.Update();
            }
        }
    }

    public static void UpdateVortexes()
    {
        foreach (Vortex vortex in Globals.vortexList)
        {
            if (vortex.active)
            {
                vortex.Update();
            }
        }
    }

    public static void UpdateFloatingText()
    {
        foreach (FloatingText text in Globals.floatingTextList)
        {
            if (text.active)
            {
                text.Update();
            }
        }
    }

    public static void UpdateChatBubbles()
    {
        foreach (ChatBubble bubble in Globals.chatBubbleList)
        {
            if (bubble.active)
            {
                bubble.Update();
            }
        }       
    }

    public static void UpdateSelectedObjects()
    {
        if (Globals.selectedObject != null)
        {
            if (!Globals.selectedObject.active ||
                Vector3.Distance(Globals.player.position, Globals.selectedObject.position) > Globals.maxTargetDistance)
            {
                Globals.selectedObject = null;
            }
        }
    }
}
