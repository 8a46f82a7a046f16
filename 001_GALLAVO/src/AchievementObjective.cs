/// <summary>
/// Lists achievement goals: first tiered counters for kills of each enemy type, shots, collecting,
/// passups, credits, deaths and super elites, then single goals. Members take implicit values from
/// 0 in declaration order, so adding one anywhere but the end renumbers every member after it.
/// </summary>
public enum AchievementObjective
{
    ten_piratekills,
    hundred_piratekills,
    thousand_piratekills,
    ten_thousand_piratekills,

    ten_alienkills,
    hundred_alienkills,
    thousand_alienkills,
    ten_thousand_alienkills,

    one_geonoidkills,
    ten_geonoidkills,
    hundred_geonoidkills,
    thousand_geonoidkills,

    one_blobkills,
    ten_blobkills,
    hundred_blobkills,
    thousand_blobkills,

    one_playerkills,
    ten_playerkills,
    hundred_playerkills,
    thousand_playerkills,

    thousand_shoot,
    ten_thousand_shoot,
    hundred_thousand_shoot,
    million_shoot,

    ten_collect,
    hundred_collect,
    thousand_collect,

    hundred_passup,
    thousand_passup,
    ten_thousand_passup,

    hundred_thousand_credits,
    million_credits,
    ten_million_credits,
    hundred_million_credits,

    ten_deaths,
    hundred_deaths,
    thousand_deaths,

    one_superelite,
    ten_superelite,
    hundred_superelite,
    thousand_superelite,

    /// <summary>
    /// From here on each member is a single goal rather than part of a tiered series.
    /// </summary>
    peskykiller,
    halfmaxlevel,
    level1000kill,
    doublexp,
    denyxp,
    maxlevel,
    thevirus,
    modifyweapon,
    obtaindrone,
    enterpvp,
    maxrank,
    fitness1000,
    fillsquad,
    arenaWin,
    killWhileDead,
    dps100K,
    gank,
    bumpercar,
    spaceinvasion

}
