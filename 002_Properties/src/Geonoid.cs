/// <summary>
/// Plain geonoid state; new ones start inactive, type 1, level 0, at the origin.
/// </summary>
public class Geonoid
{
	//misc variables
	public bool active;
	public int level;
	public int type;
	public int patrolDirection;

	//position
	public int px;
	public int pz;

	public Geonoid()
	{
		active = false;
		type = 1;
		patrolDirection = 0;

		px = 0;
		pz = 0;
	}
}
