/*
 * Runs a timed scan of the selected object. Scan refuses when nothing is targeted and ignores
 * calls while a scan runs; otherwise it starts the scan with a sound and a HUD button press.
 * Update ends the scan once scanTimer passes 1000 time units.
 */
using Microsoft.Xna.Framework;

public class Scanner
{
    // Private Members
    private static readonly float scanTime = 1000f;
    private bool scanning;
    private float scanTimer;

    public Scanner()
    {

    }

    public void Scan()
    {
        if (this.scanning)
        {
            return;
        }

        if (Globals.selectedObject == null)
        {
            MessageQueue.AddPrioritySmallMessage("Target an object to scan!");
            SoundManager.UIError();
            return;
        }

        this.scanning = true;
        this.scanTimer = 0;

        SoundManager.Scan();
        HUD.PressScanButton();
    }

    public void Update()
    {
        if (this.scanning)
        {
            this.scanTimer += Globals.timeElapsed;

            if (this.scanTimer > Scanner.scanTime)
            {
                this.scanning = false;
            }
        }
    }
}
