    /// <summary>
    /// Top-level game states: in space or dead for single-player, multiplayer and defense modes,
    /// plus the menu, credits, intro, options, loading and logo screens.
    /// </summary>
    public enum State
    {
        inSpaceSP,
        inSpaceMP,
        inSpaceDefense,
        isDeadSP,
        isDeadMP,
        isDeadDefense,
        atMainMenu,
        atSPMenu,
        atMPMenu,
        atCredits,
        atIntro,
        atOptions,
        atDataMgmt,
        atLoading,
        atValdaviaLogo,
        atMineVexLogo
    }
