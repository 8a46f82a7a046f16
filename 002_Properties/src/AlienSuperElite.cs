/// <summary>
/// Roaming boss for one zone. It moves on x and z and bounces back at Zone.spawnMin and
/// Zone.spawnMax on both axes.
/// </summary>
public class AlienSuperElite
{
	//variables
	public int level;
	public int health;

	//super elite's heading variables
	public float changeDirectionTimer;
	public float timeToNextDirectionChange;

	//cppn file to use
	public int cppnIndex;

	//key info
	private int zoneID;

	//position
	public int px;
	public int pz;
	public float vx;
	public float vz;

	//fractional movement not yet applied to the position
	private float remainderX;
	private float remainderZ;

	public AlienSuperElite( int zoneID)
	{
		this.zoneID = zoneID;

		level = 1;
		health = 500;

		//default values
		px = 0;
		pz = 0;

		vx = 0;
		vz = 0;

		changeDirectionTimer = 0;
		timeToNextDirectionChange = 5000;

		//default cppn file to use
        cppnIndex = 0;
	}

	//set the direction for the super elite to head
	public void CalculateHeading()
	{
        // The top speed grows with level. At level 1 each axis gets at most 0.01 per unit of
        // TimeMgr.timeElapsed, and at level 50 it gets 0.5.
        float speedRange = level / 100.0f;

		vx = RNG.GetRandomFloat(-1, 1);
		vz = RNG.GetRandomFloat(-1, 1);
        vx *= speedRange;
        vz *= speedRange;

		changeDirectionTimer = 0;
		// The next heading change comes after 5000 to 10000 time units.
		timeToNextDirectionChange = 5000 + RNG.GetRandomFloat( 0,  5000);
	}

	public void Update()
	{
		//move the position based on the heading
		remainderX += vx * TimeMgr.timeElapsed;
		remainderZ += vz * TimeMgr.timeElapsed;
		px += (int)remainderX;
		pz += (int)remainderZ;
		remainderX -= (int)remainderX;
		remainderZ -= (int)remainderZ;

		//bounce off the high z coordinate edge of the zone
		if (pz > Zone.spawnMax)
		{
			//adjust the position
			pz = Zone.spawnMax;

			//reverse heading
			vz = -vz;
		}
		//bounce off the low z coordinate edge of the zone
		else if (pz < Zone.spawnMin)
		{
			//adjust the position
			pz = Zone.spawnMin;

			//reverse heading
			vz = -vz;
		}

		//bounce off the high x coordinate edge of the zone
		if (px > Zone.spawnMax)
		{
			//adjust the position
			px = Zone.spawnMax;

			//reverse heading
			vx = -vx;
		}
		//bounce off the low x coordinate edge of the zone
		else if (px < Zone.spawnMin)
		{
			//adjust the position
			px = Zone.spawnMin;

			//reverse heading
			vx = -vx;
		}

		//chance for new heading
		changeDirectionTimer += TimeMgr.timeElapsed;
		if (changeDirectionTimer > timeToNextDirectionChange)
		{
			// A heading change is sent at once instead of waiting for the periodic status send in
			// ZoneManager.
			CalculateHeading();

			//send the new status message for the data
			GALLAVOServer.SendSuperEliteStatusMessage(zoneID, level, health, cppnIndex, px, pz, vx, vz, -1);
		}
	}
}
