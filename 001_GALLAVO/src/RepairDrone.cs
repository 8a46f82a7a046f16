/*
 * Drives a drone that escorts one NPC ship. Spawn binds it to the ship, randomises its speed and
 * timers, picks a faction model and lays out four patrol corners around the ship's home position.
 * Each Update spins the model, tries a timed repair of the ship, then runs an idle/wander patrol
 * state machine and moves by the resulting velocity. The four models are static and shared by
 * every drone, loaded by the first constructor call. Draw and DrawPortrait render the chosen model
 * with the drone's scale and spin.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

public class RepairDrone : GameObject
{
	/// <summary>
	/// Half the side of the patrol square; ComputePatrolPoints shifts it randomly by up to 1000
	/// either way, so corners sit roughly 7000 to 9000 units from home on both X and Z.
	/// </summary>
	readonly static float basePatrolOffset = 8000.0f;
	readonly static float baseRotationRate = 0.025f;
	readonly static float baseSpeed = 10.0f;
	readonly static float loiterTime = 10000.0f; //ms
	readonly static float repairCooldown = 5000.0f; //ms
	
	static Color repairColor = Color.OrangeRed;
	readonly static int repairAmount = 2500;
	readonly static float maxRepairDistance = 25000.0f;

	AIFaction faction;
	Model droneModel;
	float scale = 1000.0f;
	NPCShip npcShip;
	
	/// <summary>
	/// Four corners of a square around the owner's home, stored in order around the perimeter, so
	/// stepping the index by one walks along the edges.
	/// </summary>
	Vector3[] patrolPointList;
	int nextPatrolPoint;
	float moveTimer;
	float repairTimer;
	float speed;
	static float rotationDirection = 1.0f;
	float rotationRate;
	float yaw = 0;
	
	//model refs:
	static Model droneModelGruba;
	static Model droneModelHuman;
	static Model droneModelVulpan;
	static Model droneModelGuardian;
	
	public static readonly string nameTag = "Repair Drone";

	#region CONSTRUCTOR
	// ==================================================================================================
	public RepairDrone()
	{
		this.active = false;
		this.scale = 1000.0f;
		this.InitDroneModels();
		this.InitPatrolPoints();
		this.collisionRadius = 1500.0f;//Should not actually collide. Just here for the sake of completion.
	}
	//------------------------------
	void InitDroneModels()
	{
		// Models are shared statics; the null check on the first one makes the lookups run once,
		// for the first drone constructed.
		if(droneModelGruba == null)
		{
			RepairDrone.droneModelGruba = ModelMgr.GetRefToModelByName("repair-drone-gruba");
			RepairDrone.droneModelHuman = ModelMgr.GetRefToModelByName("repair-drone-human");
			RepairDrone.droneModelVulpan = ModelMgr.GetRefToModelByName("repair-drone-vulpan");
			RepairDrone.droneModelGuardian = ModelMgr.GetRefToModelByName("alien_drone");
			
			//by default
			droneModel = RepairDrone.droneModelHuman;
		}
	}
	//------------------------------
	void InitPatrolPoints()
	{
		if(patrolPointList == null)
		{
			patrolPointList = new Vector3[] {
				Vector3.Zero,
				Vector3.Zero,
				Vector3.Zero,
				Vector3.Zero
			};
		}
		// Overwritten by ComputePatrolPoints when the drone is spawned.
		nextPatrolPoint = RNG.GetRandomInt(0, patrolPointList.Length - 1);
	}
	#endregion
	
	/// <summary>
	/// Must run before Update or Draw, because npcShip, the model and the patrol points are all set
	/// here and Update dereferences npcShip. Calling it again rebinds the drone to the new ship and
	/// recomputes everything.
	/// </summary>
	public void Spawn(NPCShip npcShip)
	{
		this.npcShip = npcShip;
		this.active = true;
		this.faction = npcShip.faction;
		this.aiState = AIState.idle;
		
		this.RandomizeAttributes();
		this.AssignModel();
		this.ComputePatrolPoints();
	}
	
	void RandomizeAttributes()
	{
		this.speed = RepairDrone.baseSpeed + RNG.GetRandomFloat(-2.0f, 2.0f);
		this.rotationRate = (RepairDrone.rotationDirection * RepairDrone.baseRotationRate) + RNG.GetRandomFloat(-0.002f, 0.002f);
		RepairDrone.rotationDirection *= -1;
		// A random start of 0 to 500 ms means the first repair check comes 4500 to 5000 ms after
		// spawn, spreading drones apart.
		this.repairTimer = RNG.GetRandomFloat(0, 500);
	}

	void AssignModel()
	{
		if(faction == AIFaction.Gruba)
		{
			this.droneModel = RepairDrone.droneModelGruba;
			this.scale = 250.0f;
		}
		else if(faction == AIFaction.Vulpan)
		{
			this.droneModel = RepairDrone.droneModelVulpan;
			this.scale = 250.0f;
		}
		else if(faction == AIFaction.Guardian)
		{
			this.droneModel = RepairDrone.droneModelGuardian;
			this.scale = 150.0f;
		}
		else
		{
			this.droneModel = RepairDrone.droneModelHuman;
			this.scale = 100.0f;
		}
		
		// The cached text is rebuilt here because the faction only changes on Spawn.
		this.GenerateToString();
	}
	
	void ComputePatrolPoints()
	{
		float offset = RepairDrone.basePatrolOffset + RNG.GetRandomFloat(-1000.0f, 1000.0f);
		this.nextPatrolPoint = RNG.GetRandomInt(0, this.patrolPointList.Length - 1);
		
		// Example: home X=0, Z=0 and offset 8500 give corners (-8500,-8500), (-8500,8500),
		// (8500,8500), (8500,-8500). Only X and Z are written, so each corner keeps its existing
		// Y, zero from InitPatrolPoints.
		this.patrolPointList[0].X = this.npcShip.homePosition.X - offset;
		this.patrolPointList[0].Z = this.npcShip.homePosition.Z - offset;
		
		this.patrolPointList[1].X = this.npcShip.homePosition.X - offset;
		this.patrolPointList[1].Z = this.npcShip.homePosition.Z + offset;
		
		this.patrolPointList[2].X = this.npcShip.homePosition.X + offset;
		this.patrolPointList[2].Z = this.npcShip.homePosition.Z + offset;
		
		this.patrolPointList[3].X = this.npcShip.homePosition.X + offset;
		this.patrolPointList[3].Z = this.npcShip.homePosition.Z - offset;
		
		// Starting between 0 and 5000 ms against the 10000 ms loiter time, the first move comes
		// 5000 to 10000 ms after spawn.
		this.moveTimer = RNG.GetRandomFloat(0, 5000);
		// Vector3 is a struct, so the drone gets a copy of the corner and moving later does not
		// shift the patrol point.
		this.position = this.patrolPointList[this.nextPatrolPoint];
	}
	
	public void Update()
	{
		//rotationRate & yaw needs to be reined in to prevent rotating too fast
		//since elapsedTime is a float, the precision could become too low.
		//to prevent that from happening, this clamping can be done.
		//for rotations, (mod 2PI) are equivilant angles
		this.yaw += RepairDrone.baseRotationRate;// time independent since it doesn't matter how fast it spins
		this.yaw %= MathHelper.TwoPi;
		
		// Repairs run in every state, so the drone can heal while moving or loitering whenever it
		// is in range.
		this.DoRepairs();

		if(this.aiState == AIState.idle)
			this.DoIdleState();
		else
			this.DoWanderState();
		
		// Runs after the state step so the velocity just chosen, or zeroed on arrival, is applied
		// in the same frame.
		this.UpdateMotion();
	}

	void DoRepairs()
	{
		this.repairTimer += Globals.timeElapsed;
		// Example: after a reset to 300, the next check happens once more than 4700 ms have
		// elapsed.
		if(this.repairTimer > repairCooldown)
		{
			//if npcShip is damaged and is within range, do repairs
			if(this.npcShip.ship.IsDamaged() && //if npcShip is damaged
				Vector3.Distance(this.position, this.npcShip.position) < RepairDrone.maxRepairDistance)//if npcShip is in-range
			{
				this.npcShip.ship.DoRepairs(repairAmount);
				
				// Four flashes mark the repair beam: at the ship in the ship's sector, then at 66%
				// and 33% of the way from drone to ship and at the drone itself, all in the
				// drone's sector.
				SpawnManager.SpawnProjectileImpact(npcShip.position, RepairDrone.repairColor, npcShip.sectorX, npcShip.sectorZ);
				
				SpawnManager.SpawnProjectileImpact(this.position + (npcShip.position - this.position) * 0.66f,
				                                   RepairDrone.repairColor,
				                                   this.sectorX, this.sectorZ);
				
				SpawnManager.SpawnProjectileImpact(this.position + (npcShip.position - this.position) * 0.33f,
				                                   RepairDrone.repairColor,
				                                   this.sectorX, this.sectorZ);
				
				
				SpawnManager.SpawnProjectileImpact(this.position,
				                                   RepairDrone.repairColor,
				                                   this.sectorX, this.sectorZ);
				
				SoundManager.RepairShip(this.sectorX, this.sectorZ);
			}
			
			// Reset whether or not a repair happened, so a healthy or distant ship is only
			// rechecked after another full cooldown.
			this.repairTimer = RNG.GetRandomFloat(0, 500);
		}
	}

	void DoIdleState()
	{
		this.moveTimer += Globals.timeElapsed;
		if(this.moveTimer > RepairDrone.loiterTime)//idle for a target amount of time (patrol)
		{
			//go to the next patrol point
			this.nextPatrolPoint++;
			// With four points, index 3 wraps back to 0.
			if(this.nextPatrolPoint >= this.patrolPointList.Length)//I could use modulus here,
				this.nextPatrolPoint = 0;												//I see no point in wasting the time.
			
			this.moveTimer = RNG.GetRandomFloat(0, 2500);
			this.aiState = AIState.wander;
		}
	}
	
	void DoWanderState()
	{
		//if I reached the target patrol point
		float distanceToPatrolPoint = Vector3.Distance(this.position, this.patrolPointList[this.nextPatrolPoint]);
		// Arrival needs the drone to land inside this 1000-unit circle; at speed 10 and a 16 ms
		// frame one step is 160 units, well inside it.
		if (distanceToPatrolPoint < 1000.0f)
		{
			// Arrival restarts loitering with 0 to 5000 ms already counted, so the next leg starts
			// 5000 to 10000 ms later.
			this.moveTimer = RNG.GetRandomFloat(0, 5000);
			this.aiState = AIState.idle;
			this.velocity = Vector3.Zero;
		}
		//otherwise, keep moving in the direction of the next patrol point
		else
		{
			//compute new velocity
			this.velocity = this.patrolPointList[this.nextPatrolPoint] - this.position;
			
			//normalize velocity & adjust to speed
			if(this.velocity.LengthSquared() > 0.1f)
			{
				// Normalising is skipped for a near-zero vector, which Normalize would turn into
				// NaN; afterwards the velocity has length speed, about 8 to 12 units per ms.
				this.velocity.Normalize();
				this.velocity *= this.speed;
			}
		}
	}
	
	/// <summary>
	/// Velocity is per millisecond, so scaling by the elapsed time keeps travel speed independent
	/// of frame rate.
	/// </summary>
	void UpdateMotion()
	{
		//update position based on velocity
		this.position += this.velocity *Globals.timeElapsed;
	}
	#region DRAW-METHODS
	// ==================================================================================================
	public void Draw()
	{
		foreach (ModelMesh mesh in this.droneModel.Meshes)
	    {
		    // Each model and its effects are shared by all drones of a faction, so lighting and
		    // matrices are set again right before this drone's mesh.Draw.
		    foreach (BasicEffect effect in mesh.Effects)
		    {
		        effect.EnableDefaultLighting();
		        effect.PreferPerPixelLighting = true;
		        effect.DirectionalLight1.Enabled = false;
		        effect.DirectionalLight2.Enabled = false;
		
		        effect.Projection = Globals.chaseCamera.projectionMatrix;
		        effect.View = Globals.chaseCamera.viewMatrix;
		        // Scale, then spin about Y, then move to position; XNA multiplies row vectors left
		        // to right, so the spin stays about the drone's own centre.
		        effect.World = Matrix.CreateScale(this.scale) *
			                  Matrix.CreateRotationY(this.yaw) *
			                  Matrix.CreateTranslation(this.position);
		    }
			
			mesh.Draw();
		}
	}
	//------------------------------
	public override void DrawPortrait(Viewport viewport)
	{
			// The caller's viewport is saved and restored at the end so later drawing targets the
			// full screen again.
			Viewport oldViewPort = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
		Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
		
		// Switches the device to opaque, depth-tested drawing for 3D; these two states are not
		// restored afterwards.
		Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
		Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
		
		foreach (ModelMesh mesh in this.droneModel.Meshes)
	    {
		    foreach (BasicEffect effect in mesh.Effects)
		    {
		        effect.EnableDefaultLighting();
		        effect.PreferPerPixelLighting = true;
		        effect.DirectionalLight1.Enabled = false;
		        effect.DirectionalLight2.Enabled = false;
		
		        effect.Projection = Globals.chaseCamera.projectionMatrix;
		        effect.View = Globals.chaseCamera.viewMatrix;
		        // The model is drawn at eight times its normal scale, placed at the player's
		        // position and seen through the chase camera, then clipped to the portrait
		        // viewport.
		        effect.World = Matrix.CreateScale(this.scale * 8) *
			                  Matrix.CreateRotationY(this.yaw) *
			                  Matrix.CreateTranslation(Globals.player.position);
		    }
			
			mesh.Draw();
		}
		
		Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewPort;
	}
	#endregion
	// ==================================================================================================
	#region ToString
	string toString = "";
	void GenerateToString()
	{
		// Until the first Spawn, ToString returns the empty initial string.
		toString = "Repair Drone" + Environment.NewLine +
					"Faction: " + this.faction;
	}
	
	public override string ToString()
	{
		return toString;
	}
	#endregion
}
