using System;

/// <summary>
/// Drives every zone each tick. Initialize must run before Update or any Destroy/Damaged call.
/// </summary>
public static class ZoneManager
{
	//constants used in zone spawning
	public static int maxZones = 26;
	public static int maxAliens = 100;
	public static int maxAlienStations = 10;
	public static int maxPirates = 100;
	public static int maxPirateStations = 10;
	public static int maxAlienSuperElites = 5;
	public static int maxPirateSuperElites = 5;
	public static int maxGeonoids = 50;

	//spawn timer
	static float spawnTimer = 0;
	static float spawnTime = 500;

	//spawn timer for Blob
	static float blobStatusTimer = 0;
	static float blobStatusSendTime = 1000;

	//spawn timer for SuperEliteStatus
	static float superEliteStatusTimer = 0;
	static float superEliteStatusSendTime = 1000;

	//spawn timer for Vortex
	static float vortexSpawnTime = 60000;
	static float vortexSpawnTimer = 0;

	//last zone that was spawned
	static int nextZoneToSpawn = 0;

	public static Zone[] zoneList;

	public static void Initialize()
	{
		//create the zones
		//note: when creating new zones increment the maxZones constant above
		zoneList = new Zone[28];
		zoneList[0] = new Zone(0, "Cygnus Alpha", 1, 5, 10, 10, 0);
		zoneList[1] = new Zone(1, "Cygnus Beta", 5, 10, 10, 10, 0);
		zoneList[2] = new Zone(2, "Cygnus Gamma", 10, 20, 10, 10, 0);
		zoneList[3] = new Zone(3, "Cygnus Epsilon", 20, 30, 10, 10, 0);
		zoneList[4] = new Zone(4, "Cygnus Zeta", 30, 40, 10, 10, 0);
		zoneList[5] = new Zone(5, "Volantis Alpha", 850, 1000, 0, 0, 50);
		zoneList[6] = new Zone(6, "Volantis Beta", 700, 850, 0, 0, 50);
		zoneList[7] = new Zone(7, "Volantis Gamma", 500, 700, 0, 0, 50);
		zoneList[8] = new Zone(8, "Volantis Epsilon", 250, 500, 0, 0, 50);
		zoneList[9] = new Zone(9, "Volantis Zeta", 100, 250, 0, 0, 50);
		zoneList[10] = new Zone(10, "Corvus Alpha", 850, 1000, 0, 0, 50);
		zoneList[11] = new Zone(11, "Corvus Beta", 700, 850, 0, 0, 50);
		zoneList[12] = new Zone(12, "Corvus Gamma", 500, 700, 0, 0, 50);
		zoneList[13] = new Zone(13, "Corvus Epsilon", 250, 500, 0, 0, 50);
		zoneList[14] = new Zone(14, "Corvus Zeta", 100, 250, 0, 0, 50);
		zoneList[15] = new Zone(15, "Hydrus Alpha", 100, 150, 10, 10, 0);
		zoneList[16] = new Zone(16, "Hydrus Beta", 50, 100, 10, 10, 0);
		zoneList[17] = new Zone(17, "Hydrus Gamma", 150, 200, 10, 10, 0);
		zoneList[18] = new Zone(18, "Hydrus Epsilon", 40, 60, 10, 10, 0);
		zoneList[19] = new Zone(19, "Hydrus Zeta", 50, 100, 10, 10, 0);
		zoneList[20] = new Zone(20, "Serpens Zeta", 200, 250, 10, 0, 0);
		zoneList[21] = new Zone(21, "Serpens Epsilon", 250, 300, 10, 0, 0);
		zoneList[22] = new Zone(22, "Serpens Gamma", 300, 500, 10, 0, 0);
		zoneList[23] = new Zone(23, "Serpens Beta", 500, 750, 10, 0, 0);
		zoneList[24] = new Zone(24, "Serpens Alpha", 750, 1000, 10, 0, 0);
		zoneList[25] = new Zone(25, "The Arena", 100, 200, 0, 0, 0);
		zoneList[26] = new Zone(26, "Delta Draconis", 900, 1000, 5, 5, 50);
		zoneList[27] = new Zone(27, "Zeta Draconis", 900, 1000, 5, 5, 50);
	}

	public static void Update()
	{
		// Enemy spawning, blob, super elite and vortex each keep their own timer.
		UpdateSpawnEnemies();

		UpdateBlobStatus();

		UpdateSuperEliteStatus();

		UpdateSpawnVortex();
	}

	//spawn the vortex
	public static void UpdateSpawnVortex()
	{
		//pump time
		vortexSpawnTimer += TimeMgr.timeElapsed;

		//check time
		if (vortexSpawnTimer > vortexSpawnTime)
		{
			//respawn all the vortex
			for (int zoneIndex = 0; zoneIndex < zoneList.Length; zoneIndex++)
			{
				// Every zone's vortex is respawned in the same tick, and none is updated in that
				// tick.
				zoneList[zoneIndex].SpawnVortex();
			}

			//reset timer
			vortexSpawnTimer = 0;
		}
		else
		{
			// Vortexes are updated in all zones, occupied or not.
			for (int zoneIndex = 0; zoneIndex < zoneList.Length; zoneIndex++)
			{
				zoneList[zoneIndex].vortex.Update();
			}
		}
	}

	//spawn the next zone's enemies
	public static void UpdateSpawnEnemies()
	{
		//pump time
		spawnTimer += TimeMgr.timeElapsed;

		//check time
		if (spawnTimer > spawnTime)
		{
			// Only one zone spawns per period, in turn. With spawnTime 500 and 28 zones, a given
			// zone spawns about once every 14000 time units.
			zoneList[nextZoneToSpawn].SpawnEnemies();

			//reset timer
			spawnTimer = 0;

			//get next zone to spawn
			nextZoneToSpawn++;
			// Wrap back to the first zone after the last.
			if (nextZoneToSpawn >= zoneList.Length)
			{
				nextZoneToSpawn = 0;
			}
		}
	}

	//check Blob status, respawn if dead, send status
	public static void UpdateBlobStatus()
	{
		// Only occupied zones are updated. In an empty zone a dead blob stays dead until a player
		// enters.
		for (int zoneIndex = 0; zoneIndex < zoneList.Length; zoneIndex++)
		{
			//only update if player is in a zone, to conserve resources on the server, dead zone
			if (GALLAVOServer.GetNumberOfPlayersInZone(zoneIndex) > 0)
			{
				// A respawn takes the place of that tick's Update.
				if (zoneList[zoneIndex].spaceBlob.health < 1)
				{
					zoneList[zoneIndex].SpawnBlob();
				}
				else
				{
					zoneList[zoneIndex].spaceBlob.Update();
				}
			}
		}

		//pump timer and check for send time for SpaceBlob status
		blobStatusTimer += TimeMgr.timeElapsed;
		if (blobStatusTimer > blobStatusSendTime)
		{
			for (int z = 0; z < zoneList.Length; z++)
			{
				// Status is sent only for occupied zones.
				if (GALLAVOServer.GetNumberOfPlayersInZone(z) > 0)
				{
					//send the message to all clients
					GALLAVOServer.SendSpaceBlobStatusMessage(z, zoneList[z].spaceBlob.level, zoneList[z].spaceBlob.color, zoneList[z].spaceBlob.health, zoneList[z].spaceBlob.px, zoneList[z].spaceBlob.pz, zoneList[z].spaceBlob.vx, zoneList[z].spaceBlob.vz, -1);
				}
			}

			// The modulo keeps the overshoot, so 1030 becomes 30 and sends stay on a 1000-unit
			// cadence. The spawn timers reset to 0 instead.
			blobStatusTimer %= blobStatusSendTime;
		}
	}

	//check Super Elite status, respawn if dead, send status
	public static void UpdateSuperEliteStatus()
	{
		for (int zoneIndex = 0; zoneIndex < zoneList.Length; zoneIndex++)
		{
			//only update if player is in a zone, to conserve resources on the server , dead zone
			if (GALLAVOServer.GetNumberOfPlayersInZone(zoneIndex) > 0)
			{
				// A super elite at zero or less health is replaced the next tick its zone has a
				// player.
				if (zoneList[zoneIndex].superElite.health < 1)
				{
					zoneList[zoneIndex].SpawnSuperElite();
				}
				else
				{
					zoneList[zoneIndex].superElite.Update();
				}
			}
		}

		//pump timer and check for send time for Super Elite status
		superEliteStatusTimer += TimeMgr.timeElapsed;
		// These sends are separate from the extra send made when a super elite changes heading.
		if (superEliteStatusTimer > superEliteStatusSendTime)
		{
			for (int z = 0; z < zoneList.Length; z++)
			{
				if (GALLAVOServer.GetNumberOfPlayersInZone(z) > 0)
				{
					//send the message to all clients
					GALLAVOServer.SendSuperEliteStatusMessage(z, zoneList[z].superElite.level, zoneList[z].superElite.health, zoneList[z].superElite.cppnIndex, zoneList[z].superElite.px, zoneList[z].superElite.pz, zoneList[z].superElite.vx, zoneList[z].superElite.vz, -1);
				}
			}

			superEliteStatusTimer %= superEliteStatusSendTime;
		}
	}

	//destroy alien methods
	public static void DestroyAlien(int zoneID, int alienID)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DestroyAlien(alienID);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in destroy Alien message.");
		}
	}

	public static void DestroyAlienStation(int zoneID, int stationID)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DestroyAlienStation(stationID);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in destroy Alien Station message.");
		}
	}

	//destroy pirate methods
	public static void DestroyPirate(int zoneID, int pirateID)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DestroyPirate(pirateID);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in destroy Pirate message.");
		}
	}

	public static void DestroyGeonoid(int zoneID, int geonoidID)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DestroyGeonoid(geonoidID);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in destroy Geonoid message.");
		}
	}

	public static void DestroyPirateStation(int zoneID, int stationID)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DestroyPirateStation(stationID);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in destroy Pirate Station message.");
		}
	}

	//space blob hit method
	public static void SpaceBlobDamaged(int zoneID, int playerID, int damage)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DamageSpaceBlob(playerID, damage);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in hit Space Blob message.");
		}
	}

	//super elite hit method
	public static void SuperEliteDamaged(int zoneID, int playerID, int damage)
	{
		//check the zone input
		if (zoneID >= 0 && zoneID < zoneList.Length)
		{
			zoneList[zoneID].DamageSuperElite(playerID, damage);
		}
		else
		{
			Globals.refToMain.WriteToErrorLog(" *Received invalid zone in hit Super Elite message.");
		}
	}

	//to string method
	public static string ToStringZoneInfo()
	{
		//string to return
		string returnString = "";

		//loop writing the string for each zone
		foreach (Zone z in zoneList)
		{
			// There is one line per zone, in array order, with a trailing newline after the last.
			returnString += z.ToString() + Environment.NewLine;
		}

		return returnString;
	}
}
