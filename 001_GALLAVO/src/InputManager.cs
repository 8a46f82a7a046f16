/*
 * Turns raw gamepad, mouse and keyboard state into game actions once per frame. Each of
 * UpdateGamePad, UpdateMouse and UpdateKeyboard moves the previous reading into its "old" field,
 * polls a fresh one, and then dispatches on StateManager.gameState to a per-screen handler; a
 * state with no case gets no handling from that device. Most actions fire on an edge, found by
 * comparing old and current state, so holding a key or button triggers them once. The exceptions,
 * such as firing and movement, act on every frame the input is held. UpdateMouse also refreshes
 * pickedPosition, the cursor's point on the y = 0 plane, which Pick3DObject later reads to choose
 * which object becomes Globals.selectedObject.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Content;
#endregion

public static class InputManager
{
	/// <summary>
	/// Created from the window handle in Initialize. Chat typing reads text and the Backspace and
	/// Enter flags from this buffer instead of from KeyboardState.
	/// </summary>
	public static KeyboardBuffer keyboardBuffer;
	/// <summary>
	/// Multiplies the cursor-to-object distance for some object types before the radius test, which
	/// doubles their effective pick radius.
	/// </summary>
	static readonly float pickingRadiusModifier = 0.5f;
	/// <summary>
	/// Updated only by the in-space keyboard handlers, and not while multiplayer chat is being
	/// typed.
	/// </summary>
	public static InputMapSet inputMapSet;
	/// <summary>
	/// Each old/current pair holds consecutive frames. Comparing the two is how press and release
	/// edges are found throughout this class.
	/// </summary>
	public static GamePadState oldGamePadState;
	public static GamePadState gamePadState;
	public static KeyboardState oldKeyboardState;
	public static KeyboardState keyboardState;
	public static Vector3 previousShipPosition;

	public static MouseState oldMouseState;
	public static MouseState mouseState;
	/// <summary>
	/// Per-frame cursor movement in pixels. On the first call the old state is the default struct,
	/// so this delta equals the absolute cursor position.
	/// </summary>
	public static float mouseChangeX;
	public static float mouseChangeY;
	/// <summary>
	/// Recomputed on every UpdateMouse call regardless of game state, so Pick3DObject sees the
	/// cursor position from the current frame.
	/// </summary>
	public static Vector3 pickedPosition;

	/// <summary>
	/// While this is non-null, UpdateKeyboard sends all keyboard handling to this box and skips
	/// every per-state handler. EndTyping is the way back.
	/// </summary>
	public static StringBox typingStringBox = null;

// -------------------------------------------------- Basic Methods ------------------------------------------

	public static void Initialize(IntPtr gameWindowHandle)
	{
		// Must run before the first UpdateKeyboard call, because the in-space handlers use both
		// inputMapSet and keyboardBuffer without checking for null.
		keyboardBuffer =
			new KeyboardBuffer(gameWindowHandle);
		inputMapSet =
			new InputMapSet(
				900.0f,
				110.0f);
	}


	public static void EndTyping()
	{
		typingStringBox = null;
	}


	public static void UpdateGamePad()
	{
		// Shift before polling so that oldGamePadState holds exactly one frame of history.
		oldGamePadState = gamePadState;
		gamePadState = GamePad.GetState(PlayerIndex.One);

		switch (StateManager.gameState)
		{
			case State.inSpaceSP:
				UpdateGamePadInSpaceAlive();
				break;

			case State.inSpaceMP:
				UpdateGamePadInSpaceAlive();
				break;

			case State.inSpaceDefense:
				UpdateGamePadInSpaceAlive();
				break;

			case State.isDeadSP:
				UpdateGamePadIsDead();
				break;

			case State.isDeadMP:
				UpdateGamePadIsDead();
				break;

			case State.isDeadDefense:
				UpdateGamePadIsDead();
				break;

			case State.atMainMenu:
				UpdateGamePadAtMainMenu();
				break;

			case State.atCredits:
				UpdateGamePadAtMainMenu();
				break;

			case State.atIntro:
				UpdateGamePadAtMainMenu();
				break;

			case State.atOptions:
				UpdateGamePadAtMainMenu();
				break;

			case State.atMPMenu:
				UpdateGamePadAtMainMenu();
				break;

			case State.atSPMenu:
				UpdateGamePadAtMainMenu();
				break;

			case State.atValdaviaLogo:
				UpdateGamePadAtValdaviaLogo();
				break;

			case State.atMineVexLogo:
				UpdateGamePadAtMineVexLogo();
				break;
		}
	}
	
	public static void UpdateGamePadInSpaceAlive()
	{
		GamePadTriggers oTriggers = gamePadState.Triggers;
		// Not edge-triggered: FirePrimaryWeapon is called on every frame the right trigger is past
		// 0.25.
		if (oTriggers.Right > 0.25f)
		{
			Globals.player.FirePrimaryWeapon();
		}

		// Teleport fires only on the frame the left trigger crosses 0.5 upward (old below 0.5, new
		// above it), so holding the trigger teleports once.
		oTriggers = oldGamePadState.Triggers;
		if (oTriggers.Left < 0.5f)
		{
			if (gamePadState.Triggers.Left > 0.5f)
			{
				Globals.player.Teleport();
			}
		}

		// D-pad actions fire when the button is released (pressed last frame, released now), not
		// when it goes down.
		if (gamePadState.DPad.Up == ButtonState.Released
			&&
			oldGamePadState.DPad.Up == ButtonState.Pressed)
		{
			Globals.player.SwitchToPreviousWeapon();
		}
		if (gamePadState.DPad.Down == ButtonState.Released
			&&
			oldGamePadState.DPad.Down == ButtonState.Pressed)
		{
			Globals.player.SwitchToNextWeapon();
		}

		if (gamePadState.DPad.Left == ButtonState.Released
			&&
			oldGamePadState.DPad.Left == ButtonState.Pressed)
		{
			Globals.player.ChangeWeaponOffset(0, 15);
		}
		if (gamePadState.DPad.Right == ButtonState.Released
			&&
			oldGamePadState.DPad.Right == ButtonState.Pressed)
		{
			Globals.player.ChangeWeaponOffset(0, -15);
		}

		// Only the sign of the stick axis is used. A slight tilt and a full tilt give the same
		// strafe or move call, and a value of exactly zero gives neither.
		if (gamePadState.ThumbSticks.Left.X > 0)
		{
			Globals.player.StrafeRight();
		}
		if (gamePadState.ThumbSticks.Left.X < 0)
		{
			Globals.player.StrafeLeft();
		}

		if (gamePadState.ThumbSticks.Left.Y > 0)
		{
			Globals.player.MoveForward();
		}
		if (gamePadState.ThumbSticks.Left.Y < 0)
		{
			Globals.player.MoveBack();
		}

		// Both turn calls run every frame with opposite signs. For example, X = 0.6 gives
		// TurnRight(0.6) and TurnLeft(-0.6), and X = 0 gives TurnRight(0) and TurnLeft(0).
		Globals.player.TurnRight(gamePadState.ThumbSticks.Right.X);
		Globals.player.TurnLeft(-1 * gamePadState.ThumbSticks.Right.X);
	}
	
	public static void UpdateGamePadIsDead()
	{
		// Unlike the D-pad, A acts on the press edge. Each death state respawns into its own
		// matching in-space state.
		if (oldGamePadState.Buttons.A == ButtonState.Released
			&&
			gamePadState.Buttons.A == ButtonState.Pressed)
		{
			switch (StateManager.gameState)
			{
				case State.isDeadSP:
					StateManager.BeginStateInSpaceSP();
					break;

				case State.isDeadMP:
					StateManager.BeginStateInSpaceMP();
					break;

				case State.isDeadDefense:
					StateManager.BeginStateInSpaceDefense();
					break;
			}
		}
	}

	public static void UpdateGamePadAtMainMenu()
	{
	}
	
	public static void UpdateGamePadAtValdaviaLogo()
	{
		// The A press moves on from the logo screens: the MineVex logo leads to the Valdavia logo,
		// and the Valdavia logo leads to the main menu.
		if (oldGamePadState.Buttons.A == ButtonState.Released
			&&
			gamePadState.Buttons.A == ButtonState.Pressed)
		{
			StateManager.BeginStateAtMainMenu();
		}
	}
	
	public static void UpdateGamePadAtMineVexLogo()
	{
		if (oldGamePadState.Buttons.A == ButtonState.Released
			&&
			gamePadState.Buttons.A == ButtonState.Pressed)
		{
			StateManager.BeginStateAtValdaviaLogo();
		}
	}

	public static void UpdateMouse()
	{
		oldMouseState = mouseState;
		mouseState = Mouse.GetState();

		// The delta is computed before dispatch so the star map drag handler can use it.
		mouseChangeX = mouseState.X - oldMouseState.X;
		mouseChangeY = mouseState.Y - oldMouseState.Y;

		pickedPosition = GetPickedPosition();

		switch (StateManager.gameState)
		{
			case State.inSpaceSP:
				UpdateMouseInSpace();
				break;

			case State.inSpaceMP:
				UpdateMouseInSpace();
				break;

			case State.inSpaceDefense:
				UpdateMouseInSpace();
				break;

			case State.isDeadSP:
				UpdateMouseIsDead();
				break;

			case State.isDeadMP:
				UpdateMouseIsDead();
				break;

			case State.isDeadDefense:
				UpdateMouseIsDead();
				break;

			case State.atMainMenu:
				UpdateMouseAtMainMenu();
				break;

			case State.atCredits:
				UpdateMouseAtMainMenu();
				break;

			case State.atIntro:
				UpdateMouseAtMainMenu();
				break;

			case State.atOptions:
				UpdateMouseAtMainMenu();
				break;

			case State.atMPMenu:
				UpdateMouseAtMainMenu();
				break;

			case State.atSPMenu:
				UpdateMouseAtMainMenu();
				break;

			case State.atValdaviaLogo:
				UpdateMouseAtValdaviaLogo();
				break;

			case State.atMineVexLogo:
				UpdateMouseAtMineVexLogo();
				break;
		}
	}

	private static void UpdateMouseInSpace()
	{
		// While the star map is open, the wheel and buttons control the map instead of weapons and
		// picking.
		if (HUD.hudMenu == HUDMenu.STAR_MAP)
		{
			UpdateMouseScrollWheelStarMap();
			UpdateMouseButtonsStarMap();
		}
		else
		{
			UpdateMouseScrollWheelInSpace();
			UpdateMouseButtonsInSpace();
		}
	}
	
	private static void UpdateMouseScrollWheelInSpace()
	{
		// Only the direction of the wheel change counts, so one frame of scrolling moves one step
		// however far the wheel turned. Wheel up calls SelectWeapon3, then SelectWeapon1, then
		// SelectWeapon2 for selectedWeaponIndex 0, 1 and any other value.
		if (mouseState.ScrollWheelValue > oldMouseState.ScrollWheelValue)
		{
			switch (Globals.player.selectedWeaponIndex)
			{
				case 0:
					Globals.player.SelectWeapon3();
					break;
				case 1:
					Globals.player.SelectWeapon1();
					break;
				default:
					Globals.player.SelectWeapon2();
					break;
			}
		}
		else if (mouseState.ScrollWheelValue < oldMouseState.ScrollWheelValue)
		{
			// Wheel down walks the same three calls in the reverse order.
			switch (Globals.player.selectedWeaponIndex)
			{
				case 0:
					Globals.player.SelectWeapon2();
					break;
				case 1:
					Globals.player.SelectWeapon3();
					break;
				default:
					Globals.player.SelectWeapon1();
					break;
			}
		}
	}
	
	private static void UpdateMouseScrollWheelStarMap()
	{
		if (mouseState.ScrollWheelValue > oldMouseState.ScrollWheelValue)
		{
			StarMapScreen.ZoomIn();
		}
		else if (mouseState.ScrollWheelValue < oldMouseState.ScrollWheelValue)
		{
			StarMapScreen.ZoomOut();
		}
	}
	
	private static void UpdateMouseButtonsInSpace()
	{
		// Fires while the left button is held, but only if the cursor was off UI elements both
		// last frame and this frame. A click that lands on a UI element therefore never fires the
		// weapon.
		if (mouseState.LeftButton == ButtonState.Pressed
			&&
			UIManager.mouseIsOverUiElementLastFrame == false
			&&
			UIManager.mouseIsOverUiElement == false)
		{
			Globals.player.FirePrimaryWeapon();
		}

		// Picking happens when the right button is released, so it uses the cursor position from
		// that frame.
		if (mouseState.RightButton == ButtonState.Released
			&&
			oldMouseState.RightButton == ButtonState.Pressed)
		{
			Pick3DObject();
		}
	}
	
	private static void UpdateMouseButtonsStarMap()
	{
		// Any mouse button drags the map. The four independent checks let a diagonal drag scroll
		// on both axes in the same frame. ScrollLeft and ScrollDown receive the raw negative
		// delta.
		if (mouseState.LeftButton == ButtonState.Pressed
			||
			mouseState.MiddleButton == ButtonState.Pressed
			||
			mouseState.RightButton == ButtonState.Pressed)
		{
			if (mouseChangeX > 0)
			{
				StarMapScreen.ScrollRight(mouseChangeX);
			}
		}
		if (mouseState.LeftButton == ButtonState.Pressed
			||
			mouseState.MiddleButton == ButtonState.Pressed
			||
			mouseState.RightButton == ButtonState.Pressed)
		{
			if (mouseChangeX < 0)
			{
				StarMapScreen.ScrollLeft(mouseChangeX);
			}
		}
		if (mouseState.LeftButton == ButtonState.Pressed
			||
			mouseState.MiddleButton == ButtonState.Pressed
			||
			mouseState.RightButton == ButtonState.Pressed)
		{
			if (mouseChangeY > 0)
			{
				StarMapScreen.ScrollUp(mouseChangeY);
			}
		}
		if (mouseState.LeftButton == ButtonState.Pressed
			||
			mouseState.MiddleButton == ButtonState.Pressed
			||
			mouseState.RightButton == ButtonState.Pressed)
		{
			if (mouseChangeY < 0)
			{
				StarMapScreen.ScrollDown(mouseChangeY);
			}
		}
	}
	
	private static void UpdateMouseIsDead()
	{
	}

	private static void UpdateMouseAtMainMenu()
	{
	}
	
	private static void UpdateMouseAtMineVexLogo()
	{
	}
	
	private static void UpdateMouseAtValdaviaLogo()
	{
	}

	public static void UpdateKeyboard()
	{
		oldKeyboardState = keyboardState;
		keyboardState = Keyboard.GetState();

		// An active string box takes all keystrokes, so screen shortcuts such as Escape do nothing
		// while it is open.
		if (typingStringBox != null) {
			typingStringBox.Update();
		}
		else {
			switch (StateManager.gameState)
			{
				case State.inSpaceSP:
					UpdateKeyBoardInSpaceSP();
					break;

				case State.inSpaceMP:
					UpdateKeyBoardInSpaceMP();
					break;

				case State.inSpaceDefense:
					UpdateKeyBoardInSpaceDefense();
					break;

				case State.isDeadSP:
					UpdateKeyBoardIsDead();
					break;

				case State.isDeadMP:
					UpdateKeyBoardIsDead();
					break;

				case State.isDeadDefense:
					UpdateKeyBoardIsDead();
					break;

				case State.atMainMenu:
					UpdateKeyboardAtMainMenu();
					break;

				case State.atSPMenu:
					UpdateKeyboardAtSpMenu();
					break;

				case State.atMPMenu:
					UpdateKeyboardAtMPMenu();
					break;

				case State.atCredits:
					UpdateKeyboardAtCredits();
					break;

				case State.atIntro:
					UpdateKeyboardAtIntro();
					break;

				case State.atOptions:
					UpdateKeyboardAtOptions();
					break;

				case State.atDataMgmt:
					UpdateKeyboardAtDataMgmt();
					break;

				case State.atValdaviaLogo:
					UpdateKeyBoardAtValdaviaLogo();
					break;

				case State.atMineVexLogo:
					UpdateKeyBoardAtMineVexLogo();
					break;
			}
		}
	}

	/// <summary>
	/// True only on the frame Escape goes from down to up, so holding Escape triggers a single
	/// action.
	/// </summary>
	private static bool EscapeKeyPressed()
	{
		return (
			oldKeyboardState.IsKeyDown(Keys.Escape)
			&&
			keyboardState.IsKeyUp(Keys.Escape)
			);
	}

	private static void UpdateKeyBoardInSpaceSP()
	{
		inputMapSet.Update();
		
		if (EscapeKeyPressed())
		{
			HUD.PressLogoffButton();
		}
	}
	
	private static void UpdateKeyBoardInSpaceMP()
	{
		// While chat is open, inputMapSet is not updated, so game controls are suspended.
		// Backspace is checked before Enter, and Enter before text, and each returns early, so at
		// most one chat action happens per frame.
		if (ChatLog.typing == true)
		{
			string input = keyboardBuffer.GetText();

			if (keyboardBuffer.BackSpaceKey)
			{
				ChatLog.DeleteFromEntry();
				return;
			}

			if (keyboardBuffer.EnterKey)
			{
				ChatLog.EndTyping();
				return;
			}
			if (input != "")
			{
				ChatLog.AppendToEntry(input);
				return;
			}
		}
		else
		{
			inputMapSet.Update();
			
			// Enter opens chat only on its release and only when no HUD menu, the system radar or
			// the scan screen is showing.
			if (
				oldKeyboardState.IsKeyDown(Keys.Enter)
				&&
				keyboardState.IsKeyUp(Keys.Enter)
				&&
				(
					HUD.hudMenu == HUDMenu.NONE
					||
					HUD.hudMenu == HUDMenu.SYSTEM_RADAR
					||
					HUD.hudMenu == HUDMenu.SCAN_SCREEN
				)
			)
			{
				// When justFinishedTyping is set, this Enter release only clears the flag, so that
				// release does not reopen chat.
				if (ChatLog.justFinishedTyping == true)
				{
					ChatLog.justFinishedTyping = false;
					return;
				}

				ChatLog.BeginTyping();
				return;
			}
			
			if (EscapeKeyPressed())
			{
				HUD.PressLogoffButton();
			}
		}
	}

	private static void UpdateKeyBoardInSpaceDefense()
	{
		inputMapSet.Update();

		if (EscapeKeyPressed())
		{
			HUD.PressLogoffButton();
		}
	}

	private static void UpdateKeyBoardIsDead()
	{
		// Enter leaves the death screen. The single-player and multiplayer states go through their
		// EndStateIsDead methods, while defense restarts directly.
		if (
			oldKeyboardState.IsKeyDown(Keys.Enter)
			&&
			keyboardState.IsKeyUp(Keys.Enter)
			)
		{
			switch (StateManager.gameState)
			{
				case State.isDeadSP:
					StateManager.EndStateIsDeadSP();
					break;

				case State.isDeadMP:
					StateManager.EndStateIsDeadMP();
					break;

				case State.isDeadDefense:
					StateManager.BeginStateInSpaceDefense();
					break;
			}
		}
		// gameState is read again here, so if the Enter branch above has just restarted defense,
		// the Escape check fails in the same frame.
		if (
			(StateManager.gameState == State.isDeadDefense)
			&&
			oldKeyboardState.IsKeyDown(Keys.Escape)
			&&
			keyboardState.IsKeyUp(Keys.Escape)
			)
			{
				StateManager.BeginStateAtMainMenu();
		}
	}

	private static void UpdateKeyboardAtMainMenu()
	{
	}

	private static void UpdateKeyboardAtSpMenu()
	{
		if (EscapeKeyPressed())
		{
			StateManager.BeginStateAtMainMenu();
		}
		// The else-if handles at most one direction per frame. If Up and Down are both released
		// together, only Up counts.
		if (oldKeyboardState.IsKeyDown(Keys.Up) && keyboardState.IsKeyUp(Keys.Up))
		{
			MpMenuScreen.DecrementServerDisplay();
		}
		else if (oldKeyboardState.IsKeyDown(Keys.Down) && keyboardState.IsKeyUp(Keys.Down))
		{
			MpMenuScreen.IncrementServerDisplay();
		}
	}

	private static void UpdateKeyboardAtMPMenu()
	{
		if (EscapeKeyPressed())
		{
			StateManager.BeginStateAtMainMenu();
		}
		if (oldKeyboardState.IsKeyDown(Keys.Up) && keyboardState.IsKeyUp(Keys.Up))
		{
			MpMenuScreen.DecrementServerDisplay();
		}
		else if (oldKeyboardState.IsKeyDown(Keys.Down) && keyboardState.IsKeyUp(Keys.Down))
		{
			MpMenuScreen.IncrementServerDisplay();
		}
	}

	private static void UpdateKeyboardAtCredits()
	{
		if (EscapeKeyPressed())
		{
			// The state changes first and the screen is reset afterwards, so the screen starts
			// from the beginning on its next visit.
			StateManager.BeginStateAtMainMenu();
			CreditsScreen.Reset();
		}
	}

	private static void UpdateKeyboardAtIntro()
	{
		if (EscapeKeyPressed())
		{
			StateManager.BeginStateAtMainMenu();
			IntroductionScreen.Reset();
		}
	}

	private static void UpdateKeyboardAtOptions()
	{
		if (EscapeKeyPressed())
		{
			// Settings are saved before leaving the options screen.
			Globals.refToGalacticArmsRaceMain.SaveGameSettings();
			StateManager.BeginStateAtMainMenu();
		}
	}

	private static void UpdateKeyboardAtDataMgmt()
	{
		if (EscapeKeyPressed())
		{
			Globals.refToGalacticArmsRaceMain.SaveGameSettings();
			StateManager.BeginStateAtMainMenu();
		}
	}

	private static void UpdateKeyBoardAtMineVexLogo()
	{
		// "Any key" is detected as the frame on which the pressed-key count goes from zero to at
		// least one. A key still held from the previous screen does not skip this one until it is
		// released and pressed again.
		if (oldKeyboardState.GetPressedKeys().Length == 0
			&&
			keyboardState.GetPressedKeys().Length > 0)
		{
			StateManager.BeginStateAtValdaviaLogo();
		}
	}

	private static void UpdateKeyBoardAtValdaviaLogo()
	{
		if (oldKeyboardState.GetPressedKeys().Length == 0
			&&
			keyboardState.GetPressedKeys().Length > 0)
		{
			StateManager.BeginStateAtMainMenu();
		}
	}

// -------------------------------------------------- In Space

	public static Vector3 GetPickedPosition()
	{
		// The cursor is clamped to the range 1 to size - 1 of the preferred back buffer. For
		// example, with a width of 1280, x = 1500 becomes 1279 and x = -20 becomes 1.
		int mouseXInt = mouseState.X;
		int mouseYInt = mouseState.Y;

		if (mouseXInt < 1)
		{
			mouseXInt = 1;
		}
		else if (mouseXInt > (Globals.graphicsDevMgr.PreferredBackBufferWidth - 1))
		{
			mouseXInt = Globals.graphicsDevMgr.PreferredBackBufferWidth - 1;
		}
		if (mouseYInt < 1)
		{
			mouseYInt = 1;
		}
		else if (mouseYInt > (Globals.graphicsDevMgr.PreferredBackBufferHeight - 1))
		{
			mouseYInt = Globals.graphicsDevMgr.PreferredBackBufferHeight - 1;
		}

		// Both points share the screen x and y and differ only in depth. Only the direction
		// between their unprojected positions is used, because it is normalized.
		Vector3 nearSource =
			new Vector3(mouseXInt, mouseYInt, 0.0f);
		Vector3 farSource =
			new Vector3(mouseXInt, mouseYInt, Globals.chaseCamera.nearClip);

		Vector3 nearPoint = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Unproject(nearSource,
			Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
		Vector3 farPoint = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Unproject(farSource,
			Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
		Vector3 direction = farPoint - nearPoint;
		direction.Normalize();
		Ray pickingRay = new Ray(nearPoint, direction);

		Vector3 planeNormalDirection = new Vector3(0.0f, 1.0f, 0.0f);
		// A plane with normal (0, 1, 0) and D = 0 is the y = 0 plane, the flat level that the
		// cursor is projected onto.
		Plane groundPlane = new Plane(planeNormalDirection, 0);

		// This is a ray-plane intersection: t = -(N·P + D) / (N·dir), which here reduces to -P.y /
		// dir.y. For example, with nearPoint.y = 500 and dir.y = -0.5, t = 1000, and the returned
		// point has y = 500 - 0.5 × 1000 = 0.
		float denominator = Vector3.Dot(groundPlane.Normal, pickingRay.Direction);
		float sum = Vector3.Dot(groundPlane.Normal, pickingRay.Position) + groundPlane.D;
		float numerator = -(sum);

		float distanceBetweenPoints = numerator / denominator;

		Vector3 offset = direction * distanceBetweenPoints;
		Vector3 rayPosition = nearPoint + offset;

		return rayPosition;
	}

	/// <summary>
	/// Tests object lists in a fixed priority order and selects the first active object within
	/// range, then returns. If nothing is hit, Globals.selectedObject keeps its previous value.
	/// Reordering the loops changes which object wins when several overlap the cursor.
	/// </summary>
	public static void Pick3DObject()
	{
		float distFromCursor3D;

		foreach (AlienSuperElite curAlienSuperElite in Globals.alienSuperEliteList)
		{
			if (curAlienSuperElite.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curAlienSuperElite.position, pickedPosition);
				if (distFromCursor3D < curAlienSuperElite.collisionRadius)
				{
					Globals.selectedObject = curAlienSuperElite;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (SpaceBlob curSpaceBlob in Globals.spaceBlobList)
		{
			if (curSpaceBlob.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curSpaceBlob.position, pickedPosition);
				if (distFromCursor3D < curSpaceBlob.collisionRadius)
				{
					Globals.selectedObject = curSpaceBlob;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (Geonoid curGeonoid in Globals.geonoidList)
		{
			if (curGeonoid.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curGeonoid.position, pickedPosition);
				if (distFromCursor3D < curGeonoid.collisionRadius)
				{
					Globals.selectedObject = curGeonoid;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (AlienShip curAlienShip in Globals.alienShipList)
		{
			if (curAlienShip.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curAlienShip.position, pickedPosition);
				// The distance is halved before the test. For example, a ship with a collision
				// radius of 300 is picked from 500 units away, since 250 < 300.
				distFromCursor3D *= pickingRadiusModifier;
				if (distFromCursor3D < curAlienShip.ship.collisionRadius)
				{
					Globals.selectedObject = curAlienShip;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (PirateShip curPirateShip in Globals.pirateShipList)
		{
			if (curPirateShip.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curPirateShip.position, pickedPosition);
				distFromCursor3D *= pickingRadiusModifier;
				if (distFromCursor3D < curPirateShip.ship.collisionRadius)
				{
					Globals.selectedObject = curPirateShip;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (AlienDrone curAlienDrone in Globals.alienDroneList)
		{
			if (curAlienDrone.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curAlienDrone.position, pickedPosition);
				distFromCursor3D *= pickingRadiusModifier;
				// Drones use a fixed threshold instead of a per-object radius. After halving, this
				// accepts any cursor within 4000 units.
				if (distFromCursor3D < 2000.0f)
				{
					Globals.selectedObject = curAlienDrone;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (NebulaWisp curNebulaWisp in Globals.nebulaWispList)
		{
			if (curNebulaWisp.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curNebulaWisp.position, pickedPosition);
				if (distFromCursor3D < curNebulaWisp.collisionRadius)
				{
					Globals.selectedObject = curNebulaWisp;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (NPCShip curNPCShip in Globals.npcShipList)
		{
			if (curNPCShip.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curNPCShip.position, pickedPosition);
				distFromCursor3D *= pickingRadiusModifier;
				if (distFromCursor3D < curNPCShip.ship.collisionRadius)
				{
					Globals.selectedObject = curNPCShip;
					SoundManager.ObjectSelect();
					// Selecting an NPC ship also reports an INTERACT_NPC objective with the
					// current zone and the ship's name.
					MissionManager.ProcessObjective(MissionObjective.INTERACT_NPC, ZoneManager.currentZone.zoneID, curNPCShip.name);
					return;
				}
			}
		}

		foreach (RepairDrone curRepairDrone in Globals.repairDroneList)
		{
			if (curRepairDrone.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(curRepairDrone.position, pickedPosition);
				distFromCursor3D *= pickingRadiusModifier;
				if (distFromCursor3D < 2000.0f)
				{
					Globals.selectedObject = curRepairDrone;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		// Item and weapon pickups open a context menu instead of playing the selection sound.
		foreach (ItemPickup currentItemPickup in Globals.itemPickupList)
		{
			if (currentItemPickup.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(pickedPosition, currentItemPickup.position);
				if (distFromCursor3D < currentItemPickup.collisionRadius)
				{
					Globals.selectedObject = currentItemPickup;
					ItemContextMenu.Spawn(currentItemPickup);
					return;
				}
			}
		}

		foreach (WeaponPickup currentWeaponPickup in Globals.weaponPickupList)
		{
			if (currentWeaponPickup.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(pickedPosition, currentWeaponPickup.position);
				if (distFromCursor3D < currentWeaponPickup.collisionRadius)
				{
					Globals.selectedObject = currentWeaponPickup;
					WeaponContextMenu.Spawn(currentWeaponPickup);
					return;
				}
			}
		}

		foreach (Asteroid curAsteroid in Globals.asteroidList)
		{
			if (curAsteroid.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(pickedPosition, curAsteroid.position);
				distFromCursor3D *= pickingRadiusModifier;
				if (distFromCursor3D < curAsteroid.collisionRadius)
				{
					Globals.selectedObject = curAsteroid;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (Station curStation in Globals.stationList)
		{
			if (curStation.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(pickedPosition, curStation.position);
				if (distFromCursor3D < curStation.collisionRadius)
				{
					Globals.selectedObject = curStation;
					SoundManager.ObjectSelect();
					// Stations both play the selection sound and open a context menu.
					StationContextMenu.Spawn(curStation);
					return;
				}
			}
		}

		foreach (AlienStation curAlienStation in Globals.alienStationList)
		{
			if (curAlienStation.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(pickedPosition, curAlienStation.position);
				if (distFromCursor3D < curAlienStation.collisionRadius)
				{
					Globals.selectedObject = curAlienStation;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		foreach (PirateStation curPirateStation in Globals.pirateStationList)
		{
			if (curPirateStation.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(pickedPosition, curPirateStation.position);
				if (distFromCursor3D < curPirateStation.collisionRadius)
				{
					Globals.selectedObject = curPirateStation;
					SoundManager.ObjectSelect();
					return;
				}
			}
		}

		// For jump gates, the cursor is lowered by 10000 on Y before measuring, and the halved
		// distance is used.
		Vector3 yAdjustedCursorPos = pickedPosition;
		yAdjustedCursorPos.Y -= 10000;
		
		foreach (JumpGate curJumpGate in Globals.jumpGateList)
		{
			if (curJumpGate.active == true)
			{
				distFromCursor3D =
					Vector3.Distance(yAdjustedCursorPos, curJumpGate.position);
				distFromCursor3D *= pickingRadiusModifier;
				// Jump gates also require the cursor to be off UI elements, so a right-click on
				// the HUD does not open the gate menu.
				if (distFromCursor3D < curJumpGate.collisionRadius
					&&
					UIManager.mouseIsOverUiElement == false)
				{
					Globals.selectedObject = curJumpGate;
					SoundManager.ObjectSelect();
					JumpGateContextMenu.Spawn(curJumpGate);
					return;
				}
			}
		}

		// The player's own ship is tested only after every other type, with no radius modifier.
		distFromCursor3D =
				Vector3.Distance(pickedPosition, Globals.player.position);
		if (distFromCursor3D < Globals.player.ship.collisionRadius)
		{
			Globals.selectedObject = Globals.player;
			SoundManager.ObjectSelect();
			return;
		}

		// Other players are considered only in multiplayer, and only after the player's own ship.
		if (StateManager.gameState == State.inSpaceMP)
		{
			foreach (OtherPlayer curOtherPlayer in Globals.otherPlayerList)
			{
				if (curOtherPlayer.active == true)
				{
					distFromCursor3D =
						Vector3.Distance(curOtherPlayer.position, pickedPosition);
					distFromCursor3D *= pickingRadiusModifier;
					if (distFromCursor3D < curOtherPlayer.collisionRadius)
					{
						Globals.selectedObject = curOtherPlayer;
						SoundManager.ObjectSelect();
						return;
					}
				}
			}
		}
	}
}
