/*
 * Moves one wandering blob inside a zone's square spawn bounds. Update advances its integer
 * position by velocity times elapsed time and bounces it off the bounds by clamping and reversing
 * velocity. At random intervals it picks a new heading through CalculateHeading and sends the
 * blob's state.
 */
using System.Runtime.CompilerServices;

public class SpaceBlob
{
    public int level;
    public int health;
    public int color;

    public float vx; //m/s    
    public float vz;
    public float changeDirectionTimer;
    public float timeToNextDirectionChange;

    //not sent - zone info NA
    private int zoneID;

    //ints instead of floats to reduce data being sent
    public int px;
    public int pz;

    /// <summary>
    /// The direction timer starts above the zero threshold, so the first Update picks a heading and
    /// sends a status message.
    /// </summary>
    public SpaceBlob(int zoneID)
    {
        this.zoneID = zoneID;

        level = 1; 
        health = 500;
        px = 0;
        pz = 0;
        vx = 0.0f;
        vz = 0.0f;
        color = 0;
        changeDirectionTimer = 5000.0f;
        timeToNextDirectionChange = 0.0f;
    }
    
    //range is -1.0 to 1.0 mult by level percentage   
    public void CalculateHeading()
    {
        // Speed scales with level: at level 1 each component lies between -0.01 and 0.01, and at
        // level 100 between -1 and 1.
        float percentage = level / 100.0f;
        vx = RNG.GetRandomFloat(-1.0f, 1.0f);
        vz = RNG.GetRandomFloat(-1.0f, 1.0f);
        vx *= percentage;
        vz *= percentage;
        changeDirectionTimer = 0.0f;
        // The next change comes 5000 to 10000 units of TimeMgr.timeElapsed after this one.
        timeToNextDirectionChange = 5000.0f + RNG.GetRandomFloat(0, 5000);
    }

    public void Update()
    {
        //update pos
        px += (int)(vx * TimeMgr.timeElapsed);
        pz += (int)(vz * TimeMgr.timeElapsed);

        //don't let spacemob leave map
        if(pz > Zone.spawnMax)
        {
            // The blob is clamped to the edge and its velocity reversed, so the next step moves it
            // back inward.
            pz = Zone.spawnMax;
            vz *= -1.0f;            
        }
        else if (pz < Zone.spawnMin)
        {
            pz = Zone.spawnMin;
            vz *= -1.0f;           
        }

        if (px > Zone.spawnMax)
        {
            px = Zone.spawnMax;
            vx *= -1.0f;            
        }
        else if (px < Zone.spawnMin)
        {
            px = Zone.spawnMin;
            vx *= -1.0f;            
        }

        //increment timer
        changeDirectionTimer += TimeMgr.timeElapsed;
        if (changeDirectionTimer > timeToNextDirectionChange)
        {
            CalculateHeading();
            // A status message is sent only here, after each new heading, not on every position
            // step or bounce.
            GALLAVOServer.SendSpaceBlobStatusMessage(zoneID, level, color, health, px, pz, vx, vz, -1); //send to all
        }
    }
}
