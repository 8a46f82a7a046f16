using System.Diagnostics;

/// <summary>
/// Clock for the server loop. Update runs once per pass of the server thread, and timeElapsed is
/// the milliseconds since the previous Update (or since Initialize for the first pass). Every
/// server timer adds timeElapsed and compares it with a time in milliseconds.
/// </summary>
public static class TimeMgr
{
    public static float timeElapsed = 0;

    private static Stopwatch stopwatch;
    private static long lastTicks = 0;

    public static void Initialize()
    {
        timeElapsed = 0;
        stopwatch = Stopwatch.StartNew();
        lastTicks = 0;
    }

    public static void Update()
    {
        long ticks = stopwatch.ElapsedTicks;
        timeElapsed = (float)((ticks - lastTicks) * 1000.0 / Stopwatch.Frequency);
        lastTicks = ticks;
    }
}
