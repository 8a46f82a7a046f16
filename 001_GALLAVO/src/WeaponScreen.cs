/*
 * Weapon inspection screen: a UI container with a backdrop, a pause button that toggles rotation
 * and two text boxes with the selected weapon's name and stats, plus a 3D drawing of that weapon's
 * cppn graph that spins while rotation is on. Initialize must run before Update or Draw, which use
 * the container and boxes it creates.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class WeaponScreen
{
  static UiContainer uiContainer;

  static StringBox sBoxWeaponName;
  static StringBox sBoxWeaponStats;

  static Vector3 drawOffset;

  static float cppnRotation = 0;
  static float cppnRotationRate = 0.0002f;
  static bool rotate = true;

  static Vector3 playerToCameraVec;
  static float distanceFromCamera = 9000;

  public static void Initialize()
  {
    uiContainer = new UiContainer();
    uiContainer.AddBitMap(new BitMap(455, 50, 1, "decor-weapons-center", UiAlignment.LEFT_TOP));
    uiContainer.AddButton(new Button(16, 138, 1, "button-pause", null, ToggleRotation, SoundManager.UIError, UiAlignment.LEFT_TOP, false));

    sBoxWeaponName = uiContainer.AddStringBox(new StringBox(480, 150, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
    sBoxWeaponStats = uiContainer.AddStringBox(new StringBox(480, 190, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
  }

  public static void ToggleRotation()
  {
    rotate = !rotate;
  }

  public static void Update()
  {
    uiContainer.Update();
    sBoxWeaponName.SetText(Globals.player.GetSelectedWeaponName());
    sBoxWeaponStats.SetText(Globals.player.GetSelectedWeaponStats());

    if (rotate)
    {
      // Rotation advances 0.0002 radians per millisecond, so a full turn takes about 31.4 seconds
      // before it wraps at 2π.
      cppnRotation += cppnRotationRate * Globals.timeElapsed;
      cppnRotation %= MathHelper.TwoPi;
    }
  }

  public static void Draw()
  {
    uiContainer.Draw();
    DrawIsotope();
  }

  static void DrawIsotope()
  {
    // Places the graph on the line from the static camera toward the world origin, 9000 units from
    // the camera.
    playerToCameraVec = Vector3.Zero - Globals.staticCamera.position;
    playerToCameraVec.Normalize();
    playerToCameraVec *= distanceFromCamera;

    drawOffset = Globals.staticCamera.position + playerToCameraVec;

    float aspectRatio = (float)Globals.graphicsDevMgr.PreferredBackBufferWidth / (float)Globals.graphicsDevMgr.PreferredBackBufferHeight;
    // Narrower screens shift the graph along X: 1280x1024 (1.25) adds 3000, 1600x1200 (1.33) adds
    // 2000, and 1920x1080 (1.78) adds nothing.
    if (aspectRatio < 1.3f)
      drawOffset.X += 3000;
    else if (aspectRatio < 1.7f)
      drawOffset.X += 2000;

    int index = Globals.player.selectedWeaponIndex;
    Globals.player.weaponArray[index].cppn.graph.Draw(drawOffset, cppnRotation, -1);
  }
}
