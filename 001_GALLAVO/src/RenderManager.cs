/*
 * Draws the game world each frame as a set of static passes, one per kind of object, that a caller
 * runs in turn. Each pass reads the shared lists in Globals and keeps only active objects. Most
 * passes also require the object's sector to lie inside the player's inclusive sensor box; jump
 * gates and vortexes must instead be within four sectors of the player's own sector. Each pass
 * sets blend, depth and culling state on the shared graphics device and calls the object's own
 * draw method. Projectiles, warheads and impacts are found through SpatialHashManager cells rather
 * than by scanning whole lists. Text overlays project world positions to screen space and must run
 * inside an open sprite batch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class RenderManager
{
	/// <summary>
	/// Shared rasterizer state with culling off, so back faces render as well as front faces. It
	/// stays null until InitRasterizerStates runs, so that call must come before any pass here that
	/// assigns it to the device.
	/// </summary>
	public static RasterizerState cullModeNone;

	/// <summary>
	/// World-space lifts on the Y axis, added to an object's position before its name plate is
	/// projected, so the text appears above the object. Stations, planets, capital ships and jump
	/// gates use the largest lift: an object at Y 0 gets its tag projected from Y 10000, while a
	/// ship's tag is projected from Y 2000.
	/// </summary>
	private static Vector3 shipTagOffset = new Vector3(0, 2000, 0);
	private static Vector3 spaceBlobTagOffset = new Vector3(0, 7500, 0);
	private static Vector3 stationTagOffset = new Vector3(0, 10000, 0);
	private static Vector3 dialogueOffset = new Vector3(0, 4000, 0);
	private static Vector3 itemTagOffset = new Vector3(0, 4000, 0);
	/// <summary>
	/// Item pickups get two text lines. The name is projected from 4000 units up and the upgrade
	/// status from 2500, so the status line is projected 1500 units below the name.
	/// </summary>
	private static Vector3 itemTag2Offset = new Vector3(0, 2500, 0);

	/// <summary>
	/// Judges the aspect ratio from the preferred back buffer size, not the live viewport. The 1.32
	/// threshold sits just under 4:3, so 800x600 (1.333) returns true, as does 1280x720 (1.778),
	/// while 1280x1024 (1.25) returns false. With a zero height and a positive width, the float
	/// division gives infinity, which returns true.
	/// </summary>
	public static bool IsWideScreen()
	{
		float aspectRatio;

		// Both operands are cast to float because integer division would truncate: 800/600 and
		// 1280/720 would both give 1, and each would fall below the threshold.
		aspectRatio = (float)Globals.graphicsDevMgr.PreferredBackBufferWidth / (float)Globals.graphicsDevMgr.PreferredBackBufferHeight;

		if (aspectRatio > 1.32f)
			return true;

		return false;
	}



	/// <summary>
	/// Builds the shared no-culling state. Calling it again replaces cullModeNone with a new
	/// object, and any pass that stored the old one in Globals.oldRasterizerState keeps that older
	/// reference.
	/// </summary>
	public static void InitRasterizerStates()
	{
		// create rasterizer states
		cullModeNone = new RasterizerState();
		cullModeNone.CullMode = CullMode.None;
	}



	/// <summary>
	/// Draws the two textured star layers in a fixed order, field 1 then field 2. No device state
	/// is set here, so both use whatever state the previous pass left.
	/// </summary>
	public static void DrawTexturedStarFields()
	{
		Globals.texturedStarField1.Draw();
		Globals.texturedStarField2.Draw();
	}

	public static void DrawPointStarFields()
	{
		Globals.pointStarField.Draw();
	}

	public static void DrawNebula()
	{
		Globals.nebula.Draw();
	}

	public static void DrawDeepSpaceFog()
	{
		Globals.deepSpaceFog.Draw();
	}

	/// <summary>
	/// Draws jump gates in three passes over the same list. Every gate's solid rings reach the
	/// depth buffer before any glow or light is added. The order is opaque rings with depth writes,
	/// then additive glow with no depth test and no culling, then lights inside an additive
	/// back-to-front sprite batch. Gates are filtered by distance from the player's own sector, not
	/// by the sensor box.
	/// </summary>
	public static void DrawJumpGates()
	{
		int modX, modZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (JumpGate jumpGate in Globals.jumpGateList)
		{
			if (jumpGate.active)
			{
				// The gate must be fewer than five sectors from the player's sector on both X and
				// Z. With the player at sector (10, 3), a gate at (14, 0) passes with distances 4
				// and 3. A gate at (15, 3) fails on X with a distance of 5. The same test is
				// repeated in each of the three loops.
				modX = Math.Abs(jumpGate.sectorX - Globals.player.sectorX);
				modZ = Math.Abs(jumpGate.sectorZ - Globals.player.sectorZ);

				if (modX < 5 && modZ < 5)
				{
					jumpGate.DrawRings();
				}
			}
		}

		// DepthStencilState.None turns off both depth testing and depth writing. Glow therefore
		// shows through the rings and anything else already drawn, and additive blending only adds
		// brightness.
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;

		// The device's current rasterizer state is stored in the shared Globals.oldRasterizerState
		// before culling is turned off. This method never puts it back, so the device leaves here
		// with culling off, and the next pass starts from that state.
		Globals.oldRasterizerState = Globals.graphicsDevMgr.GraphicsDevice.RasterizerState;
		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = cullModeNone;

		foreach (JumpGate jumpGate in Globals.jumpGateList)
		{
			if (jumpGate.active)
			{
				modX = Math.Abs(jumpGate.sectorX - Globals.player.sectorX);
				modZ = Math.Abs(jumpGate.sectorZ - Globals.player.sectorZ);

				if (modX < 5 && modZ < 5)
				{
					jumpGate.DrawRingGlow();
				}
			}
		}

		// While the batch is open it applies its own blend state. With BackToFront sorting, the
		// lights from all gates are collected and ordered by layer depth, then drawn together when
		// End is called. Each DrawLights call must therefore only queue sprites and must not begin
		// a batch of its own.
		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		foreach (JumpGate jumpGate in Globals.jumpGateList)
		{
			if (jumpGate.active)
			{
				modX = Math.Abs(jumpGate.sectorX - Globals.player.sectorX);
				modZ = Math.Abs(jumpGate.sectorZ - Globals.player.sectorZ);

				if (modX < 5 && modZ < 5)
				{
					jumpGate.DrawLights();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// All planet bodies are drawn opaque first, so their depth is written before the atmosphere
	/// and ring passes test against it. Planets are filtered only by their active flag, with no
	/// sector or distance check.
	/// </summary>
	public static void DrawPlanets()
	{
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (Planet planet in Globals.planetList)
		{
			if (planet.active)
				planet.Draw();
		}

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (Planet planet in Globals.planetList)
		{
			if (planet.active)
			{
				// Each planet's atmosphere is drawn three times with different argument pairs.
				// Under additive blending the three results sum on screen, so adding or removing a
				// call changes the final brightness.
				planet.DrawAtmosphere(0.6f, 1.03f);
				planet.DrawAtmosphere(0.4f, 1.06f);
				planet.DrawAtmosphere(0.2f, 1.09f);
			}
		}

		// Blend and depth are set again to the values the atmosphere pass already used. This makes
		// the ring pass start from a known state whatever the atmosphere calls leave on the
		// device. Only planets with hasRing set draw a ring.
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (Planet planet in Globals.planetList)
		{
			if (planet.active && planet.hasRing)
				planet.DrawRing();
		}
	}

	/// <summary>
	/// Capital ships are filtered only by their active flag, so every active one is drawn each
	/// frame wherever it is.
	/// </summary>
	public static void DrawCapitalShips()
	{
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (CapitalShip capitalShip in Globals.capitalShipList)
		{
			if (capitalShip.active)
			{
				capitalShip.Draw();
			}
		}
	}

	/// <summary>
	/// The sensor bounds are read once into locals, and the filter includes both ends: with minX 3
	/// and maxX 7, pickups in sectors 3 through 7 are drawn. All pickup draws share one additive
	/// back-to-front batch, so ItemPickup.Draw must only queue sprites.
	/// </summary>
	public static void DrawItemPickups()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		foreach (ItemPickup itemPickup in Globals.itemPickupList)
		{
			if (itemPickup.active &&
				itemPickup.sectorX >= minX &&
				itemPickup.sectorX <= maxX &&
				itemPickup.sectorZ >= minZ &&
				itemPickup.sectorZ <= maxZ)
			{

				itemPickup.Draw();
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Sets no blend or depth state and opens no sprite batch. The weapon models therefore draw
	/// with whatever device state the preceding pass left. Their particles come from the separate
	/// DrawWeaponPickupParticles pass, which uses the same filter.
	/// </summary>
	public static void DrawWeaponPickups()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (WeaponPickup weaponPickup in Globals.weaponPickupList)
		{
			if (weaponPickup.active &&
				weaponPickup.sectorX >= minX &&
				weaponPickup.sectorX <= maxX &&
				weaponPickup.sectorZ >= minZ &&
				weaponPickup.sectorZ <= maxZ)
			{

				weaponPickup.DrawWeapon();
			}
		}
	}

	public static void DrawWeaponPickupParticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		foreach (WeaponPickup weaponPickup in Globals.weaponPickupList)
		{
			if (weaponPickup.active &&
				weaponPickup.sectorX >= minX &&
				weaponPickup.sectorX <= maxX &&
				weaponPickup.sectorZ >= minZ &&
				weaponPickup.sectorZ <= maxZ)
			{

				weaponPickup.DrawParticles();
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Uses two loops so that every station hull writes depth before any shield is blended. Shields
	/// use DepthRead: a hull nearer the camera hides them, but they write no depth, so overlapping
	/// shields all add their colour.
	/// </summary>
	public static void DrawStations()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (Station station in Globals.stationList)
		{
			if (station.active &&
				station.sectorX >= minX &&
				station.sectorX <= maxX &&
				station.sectorZ >= minZ &&
				station.sectorZ <= maxZ)
			{

				station.Draw();
			}
		}

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

		foreach (Station station in Globals.stationList)
		{
			if (station.active &&
				station.sectorX >= minX &&
				station.sectorX <= maxX &&
				station.sectorZ >= minZ &&
				station.sectorZ <= maxZ)
			{

				station.DrawShield();
			}
		}
	}

	/// <summary>
	/// Handles only stations with landing set. Depth here is DepthRead rather than Default, so
	/// these stations are tested against the depth buffer but write nothing to it. Anything drawn
	/// later is not hidden behind them.
	/// </summary>
	public static void DrawAlienStationsLanding()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

		foreach (AlienStation alienStation in Globals.alienStationList)
		{
			if (alienStation.active &&
				alienStation.landing &&
				alienStation.sectorX >= minX &&
				alienStation.sectorX <= maxX &&
				alienStation.sectorZ >= minZ &&
				alienStation.sectorZ <= maxZ)
			{
				alienStation.Draw();
			}
		}
	}

	/// <summary>
	/// Handles stations whose landing flag is false, the complement of DrawAlienStationsLanding.
	/// When both passes run, each active station in range is drawn once. Hulls are drawn opaque
	/// with depth writes; shields and point-defence effects follow in an additive pass.
	/// </summary>
	public static void DrawAlienStationsNotLanding()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (AlienStation alienStation in Globals.alienStationList)
		{
			if (alienStation.active &&
				alienStation.landing == false &&
				alienStation.sectorX >= minX &&
				alienStation.sectorX <= maxX &&
				alienStation.sectorZ >= minZ &&
				alienStation.sectorZ <= maxZ)
			{
				alienStation.Draw();
			}
		}

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

		// Culling is turned off for the shield and point-defence pass. The earlier state is saved
		// to Globals.oldRasterizerState but not restored here, so the device leaves this method
		// with culling off.
		Globals.oldRasterizerState = Globals.graphicsDevMgr.GraphicsDevice.RasterizerState;
		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = cullModeNone;

		foreach (AlienStation alienStation in Globals.alienStationList)
		{
			if (alienStation.active &&
				alienStation.landing == false &&
				alienStation.sectorX >= minX &&
				alienStation.sectorX <= maxX &&
				alienStation.sectorZ >= minZ &&
				alienStation.sectorZ <= maxZ)
			{
				alienStation.DrawShield();
				alienStation.DrawPointDefenseSystem();
			}
		}
	}

	/// <summary>
	/// Draws the shared target reticle around each landing alien station in range. This method sets
	/// no device state and opens no sprite batch.
	/// </summary>
	public static void DrawAlienStationLandingReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (AlienStation alienStation in Globals.alienStationList)
		{
			if (alienStation.active &&
				alienStation.landing &&
				alienStation.sectorX >= minX &&
				alienStation.sectorX <= maxX &&
				alienStation.sectorZ >= minZ &&
				alienStation.sectorZ <= maxZ)
			{
				Globals.targetReticle.Draw(alienStation);
			}
		}
	}

	/// <summary>
	/// Draws only landing pirate stations. Unlike the alien landing pass, it uses Default depth, so
	/// these stations also write depth.
	/// </summary>
	public static void DrawPirateStationsLanding()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (PirateStation pirateStation in Globals.pirateStationList)
		{
			if (pirateStation.active &&
				pirateStation.landing &&
				pirateStation.sectorX >= minX &&
				pirateStation.sectorX <= maxX &&
				pirateStation.sectorZ >= minZ &&
				pirateStation.sectorZ <= maxZ)
			{
				pirateStation.Draw();
			}
		}
	}

	/// <summary>
	/// Follows the same order as the station pass: opaque hulls with depth writes first, then
	/// shield and EMP effects in an additive pass with DepthRead. Unlike the alien station version,
	/// the rasterizer state is left as it was.
	/// </summary>
	public static void DrawPirateStationsNotLanding()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (PirateStation pirateStation in Globals.pirateStationList)
		{
			if (pirateStation.active &&
				pirateStation.landing == false &&
				pirateStation.sectorX >= minX &&
				pirateStation.sectorX <= maxX &&
				pirateStation.sectorZ >= minZ &&
				pirateStation.sectorZ <= maxZ)
			{
				pirateStation.Draw();
			}
		}

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

		foreach (PirateStation pirateStation in Globals.pirateStationList)
		{
			if (pirateStation.active &&
				pirateStation.landing == false &&
				pirateStation.sectorX >= minX &&
				pirateStation.sectorX <= maxX &&
				pirateStation.sectorZ >= minZ &&
				pirateStation.sectorZ <= maxZ)
			{
				pirateStation.DrawShield();
				pirateStation.DrawEmpBlast();
			}
		}
	}

	/// <summary>
	/// Draws reticles for landing pirate stations in the sensor box, using the same shared reticle
	/// object as the other reticle passes.
	/// </summary>
	public static void DrawPirateStationLandingReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (PirateStation pirateStation in Globals.pirateStationList)
		{
			if (pirateStation.active &&
				pirateStation.landing &&
				pirateStation.sectorX >= minX &&
				pirateStation.sectorX <= maxX &&
				pirateStation.sectorZ >= minZ &&
				pirateStation.sectorZ <= maxZ)
			{
				Globals.targetReticle.Draw(pirateStation);
			}
		}
	}

	/// <summary>
	/// Walks only the spatial hash cells covered by the sensor box rather than the whole projectile
	/// list. With minX 4, maxX 6, minZ 2 and maxZ 3, that is 3 x 2 = 6 cells. The bounds are used
	/// directly as hashTable indices, so they must lie within its dimensions.
	/// </summary>
	public static void DrawPlayerProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				// Each cell holds a count and an array of positions in
				// Globals.playerProjectileList. Only entries below the count are read, and a count
				// of zero skips the cell.
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].playerProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].playerProjectiles[k];
					Globals.playerProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Uses the same cell walk as the projectile pass but reads each cell's warhead count and
	/// indices. The indices refer to Globals.playerWarheadList.
	/// </summary>
	public static void DrawPlayerWarheads()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].playerWarheadCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].playerWarheads[k];
					Globals.playerWarheadList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Visits each cell once and draws reticles for the player's warheads and for other players'
	/// warheads in that cell. Unlike the warhead Draw passes, this method opens no sprite batch.
	/// </summary>
	public static void DrawPlayerWarheadReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				// Player warheads
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].playerWarheadCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].playerWarheads[k];
					Globals.playerWarheadList[index].DrawReticle();
				}

				// Other player warheads
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].otherPlayerWarheadCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].otherPlayerWarheads[k];
					Globals.otherPlayerWarheadList[index].DrawReticle();
				}
			}
		}
	}

	/// <summary>
	/// Wisps are drawn additively with no depth test and no culling, so they overlay everything
	/// already drawn and each other without sorting. The rasterizer state is saved to
	/// Globals.oldRasterizerState but not restored here. The sector bounds are checked in a
	/// different order from the other passes, but the test is the same inclusive box.
	/// </summary>
	public static void DrawNebulaWisps()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;

		Globals.oldRasterizerState = Globals.graphicsDevMgr.GraphicsDevice.RasterizerState;
		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = cullModeNone;

		foreach (NebulaWisp nebulaWisp in Globals.nebulaWispList)
		{
			if (nebulaWisp.active &&
				nebulaWisp.sectorX <= maxX &&
				nebulaWisp.sectorZ <= maxZ &&
				nebulaWisp.sectorX >= minX &&
				nebulaWisp.sectorZ >= minZ)
			{

				nebulaWisp.Draw();
			}
		}
	}

	/// <summary>
	/// Uses the same spatial hash walk as DrawPlayerProjectiles, reading each cell's alien
	/// projectile count and index array. The stored indices are positions in
	/// Globals.alienProjectileList, so they only stay valid while that list's order matches the
	/// hash.
	/// </summary>
	public static void DrawAlienProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].alienProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].alienProjectiles[k];
					Globals.alienProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Pirate version of the hash walk. Each faction has its own count and index array per cell, so
	/// pirate shots are found only through pirateProjectiles.
	/// </summary>
	public static void DrawPirateProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].pirateProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].pirateProjectiles[k];
					Globals.pirateProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Geonoid version of the hash walk, indexing into Globals.geonoidProjectileList.
	/// </summary>
	public static void DrawGeonoidProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].geonoidProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].geonoidProjectiles[k];
					Globals.geonoidProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// NPC version of the hash walk, indexing into Globals.npcProjectileList.
	/// </summary>
	public static void DrawNPCProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].npcProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].npcProjectiles[k];
					Globals.npcProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}


	/// <summary>
	/// Space blob version of the hash walk, indexing into Globals.spaceBlobProjectileList.
	/// </summary>
	public static void DrawSpaceBlobProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[k];
					Globals.spaceBlobProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Impacts are also kept in the spatial hash, so only impacts in sensor cells are drawn, all in
	/// one additive batch.
	/// </summary>
	public static void DrawProjectileImpacts()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].impactCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].impacts[k];
					Globals.impactList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Draws at most one reticle, around the object the player has selected. A null selection means
	/// nothing is drawn.
	/// </summary>
	public static void DrawTargetReticles()
	{
		if (Globals.selectedObject != null)
		{
			Globals.targetReticle.Draw(Globals.selectedObject);
		}
	}

	/// <summary>
	/// Asteroids in the sensor box are drawn opaque with depth writes.
	/// </summary>
	public static void DrawAsteroids()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (Asteroid asteroid in Globals.asteroidList)
		{
			if (asteroid.active &&
				asteroid.sectorX >= minX &&
				asteroid.sectorX <= maxX &&
				asteroid.sectorZ >= minZ &&
				asteroid.sectorZ <= maxZ)
			{

				asteroid.Draw();
			}
		}
	}

	/// <summary>
	/// All visible explosions are queued into one additive back-to-front batch, which sorts them
	/// before drawing at End.
	/// </summary>
	public static void DrawExplosions()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		foreach (Explosion explosion in Globals.explosionList)
		{
			if (explosion.active &&
				explosion.sectorX >= minX &&
				explosion.sectorX <= maxX &&
				explosion.sectorZ >= minZ &&
				explosion.sectorZ <= maxZ)
			{

				explosion.Draw();
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Uses two loops. Flash sprites go through an additive batch first. Blast waves are drawn
	/// after End with no batch open and no device state set here, so they use whatever state the
	/// device holds once the batch has finished.
	/// </summary>
	public static void DrawBigExplosions()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		foreach (BigExplosion bigExplosion in Globals.bigExplosionList)
		{
			if (bigExplosion.active &&
				bigExplosion.sectorX >= minX &&
				bigExplosion.sectorX <= maxX &&
				bigExplosion.sectorZ >= minZ &&
				bigExplosion.sectorZ <= maxZ)
			{

				bigExplosion.Draw();
			}
		}

		Globals.spriteBatch.End();

		foreach (BigExplosion bigExplosion in Globals.bigExplosionList)
		{
			if (bigExplosion.active &&
				bigExplosion.sectorX >= minX &&
				bigExplosion.sectorX <= maxX &&
				bigExplosion.sectorZ >= minZ &&
				bigExplosion.sectorZ <= maxZ)
			{

				bigExplosion.DrawBlastWave();
			}
		}
	}

	/// <summary>
	/// Draws vortexes additively with no depth test. They use the same within-four-sectors test as
	/// jump gates rather than the sensor box. This is the only pass here that saves the rasterizer
	/// state and puts it back after its own drawing. The value saved is the device's state on
	/// entry, which is already cullModeNone if an earlier pass left culling off.
	/// </summary>
	public static void DrawVortexes()
	{
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;

		Globals.oldRasterizerState = Globals.graphicsDevMgr.GraphicsDevice.RasterizerState;
		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = cullModeNone;

		int modX, modZ;

		foreach (Vortex vortex in Globals.vortexList)
		{
			if (vortex.active)
			{
				modX = Math.Abs(vortex.sectorX - Globals.player.sectorX);
				modZ = Math.Abs(vortex.sectorZ - Globals.player.sectorZ);

				if (modX < 5 && modZ < 5)
				{
					vortex.Draw();
				}
			}
		}

		// Puts back the state saved on entry to this method, so culling is restored only to what
		// it was before DrawVortexes ran.
		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = Globals.oldRasterizerState;
	}

	/// <summary>
	/// The player's ship has no sector filter. It is placed each frame from the player's yaw and
	/// position, which are passed in rather than read by the ship itself.
	/// </summary>
	public static void DrawPlayerShip()
	{
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		Globals.player.ship.Draw(Globals.player.yaw, Globals.player.position);
	}

	/// <summary>
	/// selectedWeaponIndex picks which entry of weaponArray is drawn, so it must be within the
	/// array's bounds.
	/// </summary>
	public static void DrawPlayerWeapon()
	{
		int index = Globals.player.selectedWeaponIndex;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		Globals.player.weaponArray[index].Draw();
	}

	/// <summary>
	/// Device state is set whether or not the drone has been bought; the drone itself is drawn only
	/// once purchased is true.
	/// </summary>
	public static void DrawPlayerDrones()
	{
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		if (Globals.player.drone.purchased)
			Globals.player.drone.Draw();
	}

	/// <summary>
	/// Each visible other player's ship is drawn with its currentYaw. If purchased, its drone is
	/// drawn in the same loop, so drones belonging to players outside the sensor box are skipped as
	/// well.
	/// </summary>
	public static void DrawOtherPlayerShips()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (OtherPlayer otherPlayer in Globals.otherPlayerList)
		{
			if (otherPlayer.active &&
				otherPlayer.sectorX >= minX &&
				otherPlayer.sectorX <= maxX &&
				otherPlayer.sectorZ >= minZ &&
				otherPlayer.sectorZ <= maxZ)
			{

				otherPlayer.ship.Draw(otherPlayer.currentYaw, otherPlayer.position);

				if (otherPlayer.drone.purchased)
					otherPlayer.drone.Draw();
			}
		}
	}

	/// <summary>
	/// Weapons of other players in the sensor box are drawn opaque, in a separate pass from their
	/// ships.
	/// </summary>
	public static void DrawOtherPlayerWeapons()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (OtherPlayer otherPlayer in Globals.otherPlayerList)
		{
			if (otherPlayer.active &&
				otherPlayer.sectorX >= minX &&
				otherPlayer.sectorX <= maxX &&
				otherPlayer.sectorZ >= minZ &&
				otherPlayer.sectorZ <= maxZ)
			{

				otherPlayer.DrawWeapon();
			}
		}
	}

	/// <summary>
	/// Other players' projectiles use the same spatial hash walk as the player's, through each
	/// cell's otherPlayerProjectiles indices.
	/// </summary>
	public static void DrawOtherPlayerProjectiles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[k];
					Globals.otherPlayerProjectileList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Other players' warheads use the same hash walk, indexing into
	/// Globals.otherPlayerWarheadList.
	/// </summary>
	public static void DrawOtherPlayerWarheads()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

		for (int i = minX; i <= maxX; i++)
		{
			for (int j = minZ; j <= maxZ; j++)
			{
				for (int k = 0; k < SpatialHashManager.hashTable[i, j].otherPlayerWarheadCount; k++)
				{
					int index = SpatialHashManager.hashTable[i, j].otherPlayerWarheads[k];
					Globals.otherPlayerWarheadList[index].Draw();
				}
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Skipped entirely while the HUD is hidden. Begin with no arguments draws text in submission
	/// order with alpha blending, instead of the additive back-to-front batch used for effects.
	/// </summary>
	public static void DrawFloatingText()
	{
		if (HUD.showHUD)
		{
			int minX = Globals.player.minSensorSectorX;
			int maxX = Globals.player.maxSensorSectorX;
			int minZ = Globals.player.minSensorSectorZ;
			int maxZ = Globals.player.maxSensorSectorZ;

			Globals.spriteBatch.Begin();

			foreach (FloatingText floatingText in Globals.floatingTextList)
			{
				if (floatingText.active &&
					floatingText.sectorX >= minX &&
					floatingText.sectorX <= maxX &&
					floatingText.sectorZ >= minZ &&
					floatingText.sectorZ <= maxZ)
				{

					floatingText.Draw();
				}
			}

			Globals.spriteBatch.End();
		}
	}

	/// <summary>
	/// Bubbles are filtered by the sector of the gameObject they are attached to, so every active
	/// bubble needs a gameObject. Unlike floating text, bubbles are not hidden when the HUD is off.
	/// </summary>
	public static void DrawChatBubbles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.spriteBatch.Begin();

		foreach (ChatBubble chatBubble in Globals.chatBubbleList)
		{
			if (chatBubble.active &&
				chatBubble.gameObject.sectorX >= minX &&
				chatBubble.gameObject.sectorX <= maxX &&
				chatBubble.gameObject.sectorZ >= minZ &&
				chatBubble.gameObject.sectorZ <= maxZ)
			{
				chatBubble.Draw();
			}
		}

		Globals.spriteBatch.End();
	}

	/// <summary>
	/// Sets no blend, depth or culling state; space blobs draw with whatever state the previous
	/// pass left.
	/// </summary>
	public static void DrawSpaceBlobs()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (SpaceBlob spaceBlob in Globals.spaceBlobList)
		{
			if (spaceBlob.active &&
				spaceBlob.sectorX >= minX &&
				spaceBlob.sectorX <= maxX &&
				spaceBlob.sectorZ >= minZ &&
				spaceBlob.sectorZ <= maxZ)
			{

				spaceBlob.Draw();
			}
		}
	}

	/// <summary>
	/// Draws reticles only around space blobs in range whose landing flag is set.
	/// </summary>
	public static void DrawSpaceBlobLandingReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (SpaceBlob spaceBlob in Globals.spaceBlobList)
		{
			if (spaceBlob.active &&
				spaceBlob.sectorX >= minX &&
				spaceBlob.sectorX <= maxX &&
				spaceBlob.sectorZ >= minZ &&
				spaceBlob.sectorZ <= maxZ &&
				spaceBlob.landing)
			{

				Globals.targetReticle.Draw(spaceBlob);
			}
		}
	}

	/// <summary>
	/// Draws a reticle around every active weapon pickup in range, with no landing check.
	/// </summary>
	public static void DrawWeaponPickupReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (WeaponPickup weaponPickup in Globals.weaponPickupList)
		{
			if (weaponPickup.active &&
				weaponPickup.sectorX >= minX &&
				weaponPickup.sectorX <= maxX &&
				weaponPickup.sectorZ >= minZ &&
				weaponPickup.sectorZ <= maxZ)
			{
				Globals.targetReticle.Draw(weaponPickup);
			}
		}
	}

	/// <summary>
	/// NPC ships in the sensor box are drawn opaque with depth writes.
	/// </summary>
	public static void DrawNPCShips()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (NPCShip npcShip in Globals.npcShipList)
		{
			if (npcShip.active &&
				npcShip.sectorX >= minX &&
				npcShip.sectorX <= maxX &&
				npcShip.sectorZ >= minZ &&
				npcShip.sectorZ <= maxZ)
			{

				npcShip.Draw();
			}
		}
	}


	/// <summary>
	/// Repair drones in the sensor box are drawn opaque with depth writes.
	/// </summary>
	public static void DrawRepairDrones()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (RepairDrone repairDrone in Globals.repairDroneList)
		{
			if (repairDrone.active &&
				repairDrone.sectorX >= minX &&
				repairDrone.sectorX <= maxX &&
				repairDrone.sectorZ >= minZ &&
				repairDrone.sectorZ <= maxZ)
			{

				repairDrone.Draw();
			}
		}
	}

	/// <summary>
	/// Geonoids are drawn additively with no depth test and culling off. The current rasterizer
	/// state is not saved before cullModeNone is applied. The state put back at the end is whatever
	/// another pass last stored in Globals.oldRasterizerState, so the outcome depends on which
	/// passes ran earlier.
	/// </summary>
	public static void DrawGeonoids()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;

		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = cullModeNone;

		foreach (Geonoid geonoid in Globals.geonoidList)
		{
			if (geonoid.active &&
				geonoid.sectorX >= minX &&
				geonoid.sectorX <= maxX &&
				geonoid.sectorZ >= minZ &&
				geonoid.sectorZ <= maxZ)
			{

				geonoid.Draw();
			}
		}

		Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = Globals.oldRasterizerState;
	}

	/// <summary>
	/// Draws reticles around landing geonoids in the sensor box.
	/// </summary>
	public static void DrawGeonoidLandingReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (Geonoid geonoid in Globals.geonoidList)
		{
			if (geonoid.active &&
				geonoid.landing &&
				geonoid.sectorX >= minX &&
				geonoid.sectorX <= maxX &&
				geonoid.sectorZ >= minZ &&
				geonoid.sectorZ <= maxZ)
			{

				Globals.targetReticle.Draw(geonoid);
			}
		}
	}

	/// <summary>
	/// Alien ships in the sensor box are drawn opaque with depth writes.
	/// </summary>
	public static void DrawAlienShips()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;


		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (AlienShip alienShip in Globals.alienShipList)
		{
			if (alienShip.active &&
				alienShip.sectorX >= minX &&
				alienShip.sectorX <= maxX &&
				alienShip.sectorZ >= minZ &&
				alienShip.sectorZ <= maxZ)
			{

				alienShip.Draw();
			}
		}
	}

	public static void DrawAlienSuperElites()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;


		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (AlienSuperElite alienSuperElite in Globals.alienSuperEliteList)
		{
			if (alienSuperElite.active &&
				alienSuperElite.sectorX >= minX &&
				alienSuperElite.sectorX <= maxX &&
				alienSuperElite.sectorZ >= minZ &&
				alienSuperElite.sectorZ <= maxZ)
			{

				alienSuperElite.Draw();
			}
		}
	}

	public static void DrawAlienDrones()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (AlienDrone alienDrone in Globals.alienDroneList)
		{
			if (alienDrone.active &&
				alienDrone.sectorX >= minX &&
				alienDrone.sectorX <= maxX &&
				alienDrone.sectorZ >= minZ &&
				alienDrone.sectorZ <= maxZ)
			{

				alienDrone.Draw();
			}
		}
	}

	/// <summary>
	/// Covers both alien ships and super elites whose landing flag is set. It sets opaque blend and
	/// default depth before drawing, which the other reticle passes do not.
	/// </summary>
	public static void DrawAlienShipLandingReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (AlienShip alienShip in Globals.alienShipList)
		{
			if (alienShip.active &&
				alienShip.sectorX >= minX &&
				alienShip.sectorX <= maxX &&
				alienShip.sectorZ >= minZ &&
				alienShip.sectorZ <= maxZ &&
				alienShip.landing)
			{

				Globals.targetReticle.Draw(alienShip);
			}
		}

		foreach (AlienSuperElite alienSuperElite in Globals.alienSuperEliteList)
		{
			if (alienSuperElite.active &&
				alienSuperElite.sectorX >= minX &&
				alienSuperElite.sectorX <= maxX &&
				alienSuperElite.sectorZ >= minZ &&
				alienSuperElite.sectorZ <= maxZ &&
				alienSuperElite.landing)
			{

				Globals.targetReticle.Draw(alienSuperElite);
			}
		}
	}

	public static void DrawPirateShips()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;


		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

		foreach (PirateShip pirateShip in Globals.pirateShipList)
		{
			if (pirateShip.active &&
				pirateShip.sectorX >= minX &&
				pirateShip.sectorX <= maxX &&
				pirateShip.sectorZ >= minZ &&
				pirateShip.sectorZ <= maxZ)
			{

				pirateShip.Draw();
			}
		}
	}

	public static void DrawPirateShipLandingReticles()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (PirateShip pirateShip in Globals.pirateShipList)
		{
			if (pirateShip.active &&
				pirateShip.landing &&
				pirateShip.sectorX >= minX &&
				pirateShip.sectorX <= maxX &&
				pirateShip.sectorZ >= minZ &&
				pirateShip.sectorZ <= maxZ)
			{

				Globals.targetReticle.Draw(pirateShip);
			}
		}
	}

	/// <summary>
	/// Sets no device state of its own. Super elite shields draw with whatever state the caller
	/// leaves, separately from the hull pass in DrawAlienSuperElites.
	/// </summary>
	public static void DrawAlienSuperEliteShields()
	{
		int minX = Globals.player.minSensorSectorX;
		int maxX = Globals.player.maxSensorSectorX;
		int minZ = Globals.player.minSensorSectorZ;
		int maxZ = Globals.player.maxSensorSectorZ;

		foreach (AlienSuperElite alienSuperElite in Globals.alienSuperEliteList)
		{
			if (alienSuperElite.active &&
				alienSuperElite.sectorX >= minX &&
				alienSuperElite.sectorX <= maxX &&
				alienSuperElite.sectorZ >= minZ &&
				alienSuperElite.sectorZ <= maxZ)
			{
				alienSuperElite.DrawShield();
			}
		}
	}

	/// <summary>
	/// glowEffect.Update runs on every call before any glow is drawn, even when nothing qualifies,
	/// so calling this method more than once per frame runs Update more than once. The player's
	/// glow uses 5000 and other players use 7500. Other players are considered only in the two
	/// multiplayer states.
	/// </summary>
	public static void DrawTeleportGlows()
	{
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;

		Globals.glowEffect.Update();

		if (Globals.player.active && Globals.player.teleportCharging)
		{
			Globals.glowEffect.Draw(Globals.player.position, 5000);
		}

		if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
		{
			int minX = Globals.player.minSensorSectorX;
			int maxX = Globals.player.maxSensorSectorX;
			int minZ = Globals.player.minSensorSectorZ;
			int maxZ = Globals.player.maxSensorSectorZ;

			foreach (OtherPlayer otherPlayer in Globals.otherPlayerList)
			{
				if (otherPlayer.active && otherPlayer.teleportCharging &&
					otherPlayer.sectorX >= minX &&
					otherPlayer.sectorX <= maxX &&
					otherPlayer.sectorZ >= minZ &&
					otherPlayer.sectorZ <= maxZ)
				{

					Globals.glowEffect.Draw(otherPlayer.position, 7500);
				}
			}
		}
	}

	/// <summary>
	/// Draws every name plate inside one default sprite batch, which DrawNamePlate needs. Most
	/// kinds are filtered by the sensor box, but planets, capital ships and jump gates are filtered
	/// only by their active flag. Colour follows the side: friendly for NPC ships and repair
	/// drones, neutral for stations, pickups, planets and gates, hostile for the rest.
	/// </summary>
	public static void DrawNameTags()
	{
		if (HUD.showHUD)
		{
			int minX = Globals.player.minSensorSectorX;
			int maxX = Globals.player.maxSensorSectorX;
			int minZ = Globals.player.minSensorSectorZ;
			int maxZ = Globals.player.maxSensorSectorZ;

			Globals.spriteBatch.Begin();

			if (Globals.player.drone.purchased)
			{
				// The player's own drone gets a fixed label in dark orange, lifted like a ship.
				DrawNamePlate("Drone", Globals.player.drone.position + shipTagOffset, Color.DarkOrange);
			}

			foreach (NPCShip npcShip in Globals.npcShipList)
			{
				// NPC ships with transmitting set get no name tag in this pass.
				if (npcShip.active &&
					npcShip.sectorX >= minX &&
					npcShip.sectorX <= maxX &&
					npcShip.sectorZ >= minZ &&
					npcShip.sectorZ <= maxZ &&
					npcShip.transmitting == false)
				{

					DrawNamePlate(npcShip.name, npcShip.position + shipTagOffset, UIManager.friendlyUnitFontColor);
				}
			}

			foreach (AlienShip alienShip in Globals.alienShipList)
			{
				if (alienShip.active &&
					alienShip.sectorX >= minX &&
					alienShip.sectorX <= maxX &&
					alienShip.sectorZ >= minZ &&
					alienShip.sectorZ <= maxZ)
				{

					DrawNamePlate(alienShip.name, alienShip.position + shipTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (AlienSuperElite alienSuperElite in Globals.alienSuperEliteList)
			{
				if (alienSuperElite.active &&
					alienSuperElite.sectorX >= minX &&
					alienSuperElite.sectorX <= maxX &&
					alienSuperElite.sectorZ >= minZ &&
					alienSuperElite.sectorZ <= maxZ)
				{

					DrawNamePlate(alienSuperElite.name, alienSuperElite.position + shipTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (AlienDrone alienDrone in Globals.alienDroneList)
			{
				if (alienDrone.active &&
					alienDrone.sectorX >= minX &&
					alienDrone.sectorX <= maxX &&
					alienDrone.sectorZ >= minZ &&
					alienDrone.sectorZ <= maxZ)
				{

					DrawNamePlate("Xindo Drone", alienDrone.position + shipTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (RepairDrone repairDrone in Globals.repairDroneList)
			{
				if (repairDrone.active &&
					repairDrone.sectorX >= minX &&
					repairDrone.sectorX <= maxX &&
					repairDrone.sectorZ >= minZ &&
					repairDrone.sectorZ <= maxZ)
				{

					DrawNamePlate(RepairDrone.nameTag, repairDrone.position + shipTagOffset, UIManager.friendlyUnitFontColor);
				}
			}

			foreach (PirateShip pirateShip in Globals.pirateShipList)
			{
				if (pirateShip.active &&
					pirateShip.sectorX >= minX &&
					pirateShip.sectorX <= maxX &&
					pirateShip.sectorZ >= minZ &&
					pirateShip.sectorZ <= maxZ)
				{

					DrawNamePlate(pirateShip.name, pirateShip.position + shipTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (Station station in Globals.stationList)
			{
				if (station.active &&
					station.sectorX >= minX &&
					station.sectorX <= maxX &&
					station.sectorZ >= minZ &&
					station.sectorZ <= maxZ)
				{

					DrawNamePlate(station.name, station.position + stationTagOffset, UIManager.neutralUnitFontColor);
				}
			}

			foreach (AlienStation alienStation in Globals.alienStationList)
			{
				if (alienStation.active &&
					alienStation.sectorX >= minX &&
					alienStation.sectorX <= maxX &&
					alienStation.sectorZ >= minZ &&
					alienStation.sectorZ <= maxZ)
				{

					DrawNamePlate(alienStation.name, alienStation.position + stationTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (PirateStation pirateStation in Globals.pirateStationList)
			{
				if (pirateStation.active &&
					pirateStation.sectorX >= minX &&
					pirateStation.sectorX <= maxX &&
					pirateStation.sectorZ >= minZ &&
					pirateStation.sectorZ <= maxZ)
				{

					DrawNamePlate(pirateStation.name, pirateStation.position + stationTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (NebulaWisp nebulaWisp in Globals.nebulaWispList)
			{
				if (nebulaWisp.active &&
					nebulaWisp.sectorX >= minX &&
					nebulaWisp.sectorX <= maxX &&
					nebulaWisp.sectorZ >= minZ &&
					nebulaWisp.sectorZ <= maxZ)
				{

					DrawNamePlate(nebulaWisp.name, nebulaWisp.position + shipTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (Geonoid geonoid in Globals.geonoidList)
			{
				if (geonoid.active &&
					geonoid.sectorX >= minX &&
					geonoid.sectorX <= maxX &&
					geonoid.sectorZ >= minZ &&
					geonoid.sectorZ <= maxZ)
				{

					// Geonoid tags are lifted 7500 units using the space blob offset rather than
					// the ship offset.
					DrawNamePlate(geonoid.name, geonoid.position + spaceBlobTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (WeaponPickup weaponPickup in Globals.weaponPickupList)
			{
				if (weaponPickup.active &&
					weaponPickup.sectorX >= minX &&
					weaponPickup.sectorX <= maxX &&
					weaponPickup.sectorZ >= minZ &&
					weaponPickup.sectorZ <= maxZ)
				{

					DrawNamePlate(weaponPickup.name, weaponPickup.position + shipTagOffset, UIManager.neutralUnitFontColor);
				}
			}

			foreach (ItemPickup itemPickup in Globals.itemPickupList)
			{
				if (itemPickup.active &&
					itemPickup.sectorX >= minX &&
					itemPickup.sectorX <= maxX &&
					itemPickup.sectorZ >= minZ &&
					itemPickup.sectorZ <= maxZ)
				{

					// Two plates per item pickup: the name, with the upgrade status string
					// projected 1500 units lower.
					DrawNamePlate(itemPickup.name, itemPickup.position + itemTagOffset, UIManager.neutralUnitFontColor);
					DrawNamePlate(itemPickup.upgradeStatusStr, itemPickup.position + itemTag2Offset, UIManager.neutralUnitFontColor);
				}
			}

			foreach (Planet planet in Globals.planetList)
			{
				if (planet.active)
				{
					// Planets and capital ships are labelled with ToString() rather than a name
					// field.
					DrawNamePlate(planet.ToString(), planet.position + stationTagOffset, UIManager.neutralUnitFontColor);
				}
			}

			foreach (CapitalShip capitalShip in Globals.capitalShipList)
			{
				if (capitalShip.active)
				{
					DrawNamePlate(capitalShip.ToString(), capitalShip.position + stationTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (JumpGate jumpGate in Globals.jumpGateList)
			{
				if (jumpGate.active)
				{
					DrawNamePlate(jumpGate.name, jumpGate.position + stationTagOffset, UIManager.neutralUnitFontColor);
				}
			}

			foreach (SpaceBlob spaceBlob in Globals.spaceBlobList)
			{
				if (spaceBlob.active &&
					spaceBlob.sectorX >= minX &&
					spaceBlob.sectorX <= maxX &&
					spaceBlob.sectorZ >= minZ &&
					spaceBlob.sectorZ <= maxZ)
				{

					DrawNamePlate(spaceBlob.name, spaceBlob.position + spaceBlobTagOffset, UIManager.hostileUnitFontColor);
				}
			}

			foreach (Vortex vortex in Globals.vortexList)
			{
				if (vortex.active &&
					vortex.sectorX >= minX &&
					vortex.sectorX <= maxX &&
					vortex.sectorZ >= minZ &&
					vortex.sectorZ <= maxZ)
				{
					// Vortex tags get no lift, so they are projected from the vortex's own
					// position.
					DrawNamePlate(vortex.name, vortex.position, UIManager.hostileUnitFontColor);
				}
			}

			Globals.spriteBatch.End();
		}
	}

	/// <summary>
	/// Skipped while the HUD is hidden. A player's tag is left out while chatting is true, but
	/// their drone's tag is still drawn, built from the plain name plus "'s Drone" rather than from
	/// nameTag.
	/// </summary>
	public static void DrawOtherPlayerNameTags()
	{
		if (HUD.showHUD)
		{
			int minX = Globals.player.minSensorSectorX;
			int maxX = Globals.player.maxSensorSectorX;
			int minZ = Globals.player.minSensorSectorZ;
			int maxZ = Globals.player.maxSensorSectorZ;

			Globals.spriteBatch.Begin();

			foreach (OtherPlayer otherPlayer in Globals.otherPlayerList)
			{
				if (otherPlayer.active &&
					otherPlayer.sectorX >= minX &&
					otherPlayer.sectorX <= maxX &&
					otherPlayer.sectorZ >= minZ &&
					otherPlayer.sectorZ <= maxZ)
				{

					if (otherPlayer.chatting == false)
					{
						DrawNamePlate(otherPlayer.nameTag, otherPlayer.position + shipTagOffset, UIManager.otherPlayerFontColor);
					}

					if (otherPlayer.drone.purchased)
						DrawNamePlate(otherPlayer.name + "'s Drone", otherPlayer.drone.position + shipTagOffset, UIManager.otherPlayerFontColor);
				}
			}

			foreach (OtherPlayerWarhead otherPlayerWarhead in Globals.otherPlayerWarheadList)
			{
				if (otherPlayerWarhead.active &&
					otherPlayerWarhead.sectorX >= minX &&
					otherPlayerWarhead.sectorX <= maxX &&
					otherPlayerWarhead.sectorZ >= minZ &&
					otherPlayerWarhead.sectorZ <= maxZ)
				{

					// Warhead tags are coloured by whether SquadronManager counts the owner's name
					// as a member: members' warheads use the other-player colour, all others the
					// hostile colour. The warhead and its target each get a plate, the target's
					// projected from targetPos.
					if (SquadronManager.IsMember(otherPlayerWarhead.owner.name))
					{
						DrawNamePlate(otherPlayerWarhead.nameTag, otherPlayerWarhead.position + shipTagOffset, UIManager.otherPlayerFontColor);
						DrawNamePlate(otherPlayerWarhead.targetNameTag, otherPlayerWarhead.targetPos + shipTagOffset, UIManager.otherPlayerFontColor);
					}
					else
					{
						DrawNamePlate(otherPlayerWarhead.nameTag, otherPlayerWarhead.position + shipTagOffset, UIManager.hostileUnitFontColor);
						DrawNamePlate(otherPlayerWarhead.targetNameTag, otherPlayerWarhead.targetPos + shipTagOffset, UIManager.hostileUnitFontColor);
					}
				}
			}

			Globals.spriteBatch.End();
		}
	}


	/// <summary>
	/// Must be called between spriteBatch.Begin and End. The method projects the origin under a
	/// translation to worldPosition to get that point's screen position, subtracts half the
	/// measured text size to centre the string, and truncates to whole pixels. A projection of
	/// (400.7, 300.2) with a string measuring 60 by 14 gives (370, 293).
	/// </summary>
	public static void DrawNamePlate(string name, Vector3 worldPosition, Color color)
	{
		// Project returns a Vector3 whose Z is depth; only X and Y are used for placing the text.
		var proj = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(Vector3.Zero, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.CreateTranslation(worldPosition));

		Vector2 textPos;
		textPos.X = proj.X;
		textPos.Y = proj.Y;

		Vector2 size = FontMgr.font11.MeasureString(name) * 0.5f;
		textPos.X = (int)(textPos.X - size.X);
		textPos.Y = (int)(textPos.Y - size.Y);
		Globals.spriteBatch.DrawString(FontMgr.font11, name, textPos, color);
	}


	/// <summary>
	/// Each visible other player's health bar is placed at a fixed pixel offset from their
	/// projected position: a position projecting to (500, 300) puts the bar at (452, 332). The
	/// offset does not scale with distance from the camera.
	/// </summary>
	public static void DrawOtherPlayerHealthBars()
	{
		if (HUD.showHUD)
		{
			int minX = Globals.player.minSensorSectorX;
			int maxX = Globals.player.maxSensorSectorX;
			int minZ = Globals.player.minSensorSectorZ;
			int maxZ = Globals.player.maxSensorSectorZ;

			// DrawHealthBar is called while this additive back-to-front batch is open, so it must
			// only queue sprites and not begin its own batch.
			Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

			foreach (OtherPlayer otherPlayer in Globals.otherPlayerList)
			{
				if (otherPlayer.active &&
					otherPlayer.sectorX >= minX &&
					otherPlayer.sectorX <= maxX &&
					otherPlayer.sectorZ >= minZ &&
					otherPlayer.sectorZ <= maxZ)
				{

					var proj = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(Vector3.Zero, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.CreateTranslation(otherPlayer.position));
					otherPlayer.DrawHealthBar((int)(proj.X - 48), (int)proj.Y + 32);
				}
			}

			Globals.spriteBatch.End();
		}
	}
}
