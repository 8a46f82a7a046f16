    /// <summary>
    /// Player input actions: strafing, moving, rotating, teleport, warhead, three weapon slots,
    /// grid and HUD toggles, autopilot and target scanning.
    /// </summary>
    public enum InputAction
    {
        STRAFE_LEFT,
        STRAFE_RIGHT,
        MOVE_FORWARD,
        MOVE_BACK,
        ROTATE_LEFT,
        ROTATE_RIGHT,
        TELEPORT,
        WARHEAD,
        WEAPON_1,
        WEAPON_2,
        WEAPON_3,
        TOGGLE_GRID,
        TOGGLE_HUD,
        AUTO_PILOT, 
        SCAN_TARGET
    }
