/*
 * On-screen performance readout: each Update counts frames per second, averages logged damage and
 * experience over the last ten one-second buckets, reads the server round-trip time and counts
 * down an arena timer, then refreshes the text boxes. Initialize must run first because it creates
 * the buckets and the text boxes. The ping and arena lines are refreshed and drawn only while the
 * game state is inSpaceMP and a network client exists.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class FPSCounter
{
  static int fps = 0;
  static int dps = 0;
  static int xps = 0;
  static int ping = 0;

  static int fpsCounter = 0;
  static int dpsCounter = 0;
  static int xpsCounter = 0;

  static float fpsTimer = 0;
  static float dpsTimer = 0;
  static float xpsTimer = 0;

  /// <summary>
  /// Ring buffers of ten per-second totals; nextDpsIndex and nextXpsIndex point at the slot to
  /// overwrite next.
  /// </summary>
  static int[] dpsList;
  static int[] xpsList;
  static int nextDpsIndex;
  static int nextXpsIndex;

  /// <summary>
  /// Arena countdown in milliseconds, set from outside through SetArenaStatus.
  /// </summary>
  static int arenaTimer = 30000;
  static bool arenaInProgress = false;

  static float oneSecond = 1000;

  static StringBox sBoxFps;
  static StringBox sBoxDps;
  static StringBox sBoxXps;
  static StringBox sBoxPing;
  static StringBox sBoxArenaTime;

  public static void Initialize()
  {
    fps = 0;
    dps = 0;
    xps = 0;
    ping = 0;

    fpsCounter = 0;
    dpsCounter = 0;
    xpsCounter = 0;

    fpsTimer = 0;
    dpsTimer = 0;
    xpsTimer = 0;

    arenaTimer = 30000;
    arenaInProgress = false;

    dpsList = new int[10];
    xpsList = new int[10];

    nextDpsIndex = 0;
    nextXpsIndex = 0;

    sBoxFps = new StringBox(12, 805, "" + fps, UIManager.dialogueTextColor, FontMgr.font11, UiAlignment.LEFT_TOP, false, false, 0, 0);
    sBoxDps = new StringBox(12, 785, "" + fps, UIManager.dialogueTextColor, FontMgr.font11, UiAlignment.LEFT_TOP, false, false, 0, 0);
    sBoxXps = new StringBox(12, 765, "" + fps, UIManager.dialogueTextColor, FontMgr.font11, UiAlignment.LEFT_TOP, false, false, 0, 0);
    sBoxPing = new StringBox(12, 745, "" + fps, UIManager.dialogueTextColor, FontMgr.font11, UiAlignment.LEFT_TOP, false, false, 0, 0);
    sBoxArenaTime = new StringBox(12, 725, "" + fps, UIManager.dialogueTextColor, FontMgr.font11, UiAlignment.LEFT_TOP, false, false, 0, 0);
  }

  public static void Update()
  {
    UpdateFps();
    UpdateDps();
    UpdateXps();
    UpdatePing();
    UpdateArenaCounter();
    UpdateStringBoxes();
  }

  static void UpdateFps()
  {
    fpsCounter++;
    fpsTimer += Globals.timeElapsed;
    if (fpsTimer > oneSecond)
    {
      fps = fpsCounter;
      // Keeps the overshoot so that seconds do not drift; e.g. a timer of 1010 restarts at 10.
      fpsTimer = fpsTimer % oneSecond;
      fpsCounter = 0;
    }
  }

  static void UpdateDps()
  {
    dpsTimer += Globals.timeElapsed;
    if (dpsTimer > oneSecond)
    {
      dpsList[nextDpsIndex] = dpsCounter;
      nextDpsIndex++;
      nextDpsIndex %= 10;
      dpsTimer = dpsTimer % oneSecond;
      dpsCounter = 0;
      dps = 0;
      for (int i = 0; i < dpsList.Length; i++)
      {
        dps += dpsList[i];
      }
      // Averages all ten slots, including slots that are still zero, and integer division
      // truncates; e.g. one second with 2000 damage followed by nothing gives a dps of 200.
      dps /= 10;

      // Checked once per completed second, whenever the ten-second average exceeds 100000.
      if (dps > 100000)
        AchievementMgr.CheckDPS100K();
    }
  }

  static void UpdateXps()
  {
    xpsTimer += Globals.timeElapsed;
    if (xpsTimer > oneSecond)
    {
      xpsList[nextXpsIndex] = xpsCounter;
      nextXpsIndex++;
      nextXpsIndex %= 10;
      xpsTimer = xpsTimer % oneSecond;
      xpsCounter = 0;
      xps = 0;
      for (int i = 0; i < xpsList.Length; i++)
      {
        xps += xpsList[i];
      }
      xps /= 10; 
    }
  }

  static void UpdatePing()
  {
    if (StateManager.gameState == State.inSpaceMP && NetworkManager.netClient != null)
    {
      // Round-trip time is scaled by 1000 and truncated to an integer.
      ping = (int)(NetworkManager.netClient.ServerConnection.AverageRoundtripTime * 1000);
    }
    else
    {
      ping = 0;
    }
  }

  static void UpdateArenaCounter()
  {
    if (StateManager.gameState == State.inSpaceMP && NetworkManager.netClient != null)
    {
      arenaTimer -= (int)Globals.timeElapsed;
      // Clamped so the display never shows negative seconds.
      if (arenaTimer < 0)
      {
        arenaTimer = 0;
      }
    }
  }

  static void UpdateStringBoxes()
  {
    sBoxFps.SetText("Fps: " + fps);
    sBoxDps.SetText("Dps: " + dps);
    sBoxXps.SetText("Xps: " + xps);
    if (StateManager.gameState == State.inSpaceMP && NetworkManager.netClient != null)
    {
      sBoxPing.SetText("Ping: " + ping);
      // Integer division truncates, so 29999 ms displays as 29.
      int seconds = arenaTimer / 1000;
      if (arenaInProgress)
        sBoxArenaTime.SetText("Arena: " + seconds);
      else
        sBoxArenaTime.SetText("Arena In: " + seconds);
    }
  }

  public static void LogDamage(int damage)
  {
    // Accumulates until the next one-second rollover in UpdateDps moves the total into the ring
    // buffer.
    dpsCounter += damage;
  }

  public static void LogXP(int xp)
  {
    xpsCounter += xp;
  }

  public static void SetArenaStatus(bool inProgress, int time)
  {
    arenaInProgress = inProgress;
    arenaTimer = time;
  }

  public static void Draw()
  {
    // Opens its own sprite batch, so it must be called outside any other Begin/End pair.
    Globals.spriteBatch.Begin();
    sBoxFps.Draw();
    sBoxDps.Draw();
    sBoxXps.Draw();
    if (StateManager.gameState == State.inSpaceMP && NetworkManager.netClient != null)
    {
      sBoxPing.Draw();
      sBoxArenaTime.Draw();
    }
    Globals.spriteBatch.End();
  }
}
