    /// <summary>
    /// HUD menus that can be selected, from radar and scan screens through stats, store, bank and
    /// character management.
    /// </summary>
    public enum HUDMenu
    {  
        /// <summary>
        /// Listed first, so it is the default value 0.
        /// </summary>
        NONE,  
        SYSTEM_RADAR,          
        SCAN_SCREEN,
        PLAYER_STATS,
        SHIP_STATS,
        SHIP_MODS,
        SHIP_ITEMS,
        WEAPONS,
        STAR_MAP,
        OPTIONS,
        LOGOFF,
        MISSION,
        STORE,
        INSTALL_MODS,
        WEAPON_LAB,
        BANK,
        ACHIEVEMENTS,
        CHARACTER_MGMT
    }
