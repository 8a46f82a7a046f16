/// <summary>
/// Tracks a player's current Rank and turns ranks into display text. GetRankTitle converts any Rank
/// to its title, ToString does the same for the held rank, and ToInt exposes the rank's numeric
/// value. maxRank and minRank are public static bounds of 20 and 1 that other code can read.
/// </summary>
public class PlayerRank
{
    public Rank currentRank = Rank.Recruit;

    public static int maxRank = 20;
    public static int minRank = 1;

    public PlayerRank()
    {
        this.currentRank = Rank.Recruit;
    }

    /// <summary>
    /// Returns the enum's underlying number, so the result depends on how Rank numbers its members.
    /// </summary>
    public int ToInt()
    {
        return (int)this.currentRank;
    }

    /// <summary>
    /// Maps each of the twenty named ranks to its display title and abbreviates the sergeant
    /// grades, so StaffSergeant gives "Staff Sgt."; any other value, such as an integer cast
    /// outside the enum, gives "Unranked".
    /// </summary>
    public static string GetRankTitle(Rank rank)
    {
        switch (rank)
        {
            case Rank.Recruit:
                return "Recruit";

            case Rank.Apprentice:
                return "Apprentice";

            case Rank.Cadet:
                return "Cadet";

            case Rank.Private:
                return "Private";

            case Rank.Corporal:
                return "Corporal";

            case Rank.Specialist:
                return "Specialist";

            case Rank.Sergeant:
                return "Sergeant";

            case Rank.StaffSergeant:
                return "Staff Sgt.";

            case Rank.TechnicalSergeant:
                return "Tech Sgt.";

            case Rank.MasterSergeant:
                return "Master Sgt.";

            case Rank.FirstSergeant:
                return "1st Sgt.";

            case Rank.Chief:
                return "Chief";

            case Rank.MasterChief:
                return "Master Chief";

            case Rank.WarrantOfficer:
                return "Warrant Officer";

            case Rank.Lieutenant:
                return "Lieutenant";

            case Rank.Marshal:
                return "Marshal";

            case Rank.Major:
                return "Major";

            case Rank.Colonel:
                return "Colonel";

            case Rank.Commander:
                return "Commander";

            case Rank.Captain:
                return "Captain";

            default:
                return "Unranked";
        }
    }

    /// <summary>
    /// Gives the same titles as GetRankTitle for the current rank, with "Unranked" for unmapped
    /// values; a change to one table needs the same change in the other to keep them matching.
    /// </summary>
    public override string ToString()
    {
        switch (this.currentRank)
        {
            case Rank.Recruit:
                return "Recruit";

            case Rank.Apprentice:
                return "Apprentice";

            case Rank.Cadet:
                return "Cadet";

            case Rank.Private:
                return "Private";

            case Rank.Corporal:
                return "Corporal";

            case Rank.Specialist:
                return "Specialist";

            case Rank.Sergeant:
                return "Sergeant";

            case Rank.StaffSergeant:
                return "Staff Sgt.";

            case Rank.TechnicalSergeant:
                return "Tech Sgt.";

            case Rank.MasterSergeant:
                return "Master Sgt.";

            case Rank.FirstSergeant:
                return "1st Sgt.";

            case Rank.Chief:
                return "Chief";

            case Rank.MasterChief:
                return "Master Chief";

            case Rank.WarrantOfficer:
                return "Warrant Officer";

            case Rank.Lieutenant:
                return "Lieutenant";

            case Rank.Marshal:
                return "Marshal";

            case Rank.Major:
                return "Major";

            case Rank.Colonel:
                return "Colonel";

            case Rank.Commander:
                return "Commander";

            case Rank.Captain:
                return "Captain";

            default:
                return "Unranked";
        }
    }
}
