    /// <summary>
    /// AI factions: Human, Vulpan, Gruba, Alien, Pirate, Blob, Mercenary and Guardian.
    /// </summary>
    public enum AIFaction { Human, Vulpan, Gruba, Alien, Pirate, Blob, Mercenary, Guardian };
