using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Ranks from Recruit to Captain with explicit values 1 through 20, so casting to int gives the
/// rank number; no member is 0, so a default Rank value matches no name.
/// </summary>
public enum Rank
{
    Recruit = 1,
    Apprentice = 2,
    Cadet = 3,
    Private = 4,
    Corporal = 5,
    Specialist = 6,
    Sergeant = 7,
    StaffSergeant = 8,
    TechnicalSergeant = 9,
    MasterSergeant = 10,
    FirstSergeant = 11,
    Chief = 12,
    MasterChief = 13,
    WarrantOfficer = 14,
    Lieutenant = 15,
    Marshal = 16,
    Major = 17,
    Colonel = 18,
    Commander = 19,
    Captain = 20,
}
