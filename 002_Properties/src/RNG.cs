using System;

/// <summary>
/// One Random shared by all callers. It is seeded once when the class is first used.
/// </summary>
public static class RNG
{
	//create the singleton random object
	static Random random = new Random();

	// returns a number between min and max
	public static int GetRandomInt(int min, int max)
	{
		// Random.Next excludes its upper bound, so +1 makes max inclusive. GetRandomInt(1, 6)
		// returns 1 through 6.
		return random.Next(min, max + 1);
	}

	// returns a number between min and max
	public static float GetRandomFloat(float min, float max)
	{
		// NextDouble is in [0, 1), so the result is in [min, max). GetRandomFloat(-1, 1) spans -1
		// up to just under 1.
		return min + (float)random.NextDouble() * (max - min);
	}

	// just a testing method for use mostly in debug
	public static void TestRandomInt(int low, int range, int repetitions)
	{
		//check the inputs
		if (range < 0 || repetitions < 1)
		{
			Console.WriteLine("ERRROR inputs out of range.");
			return;
		}

		//create a check array with 0 for each entry
		int[] chkArray = new int[range + 1];
		for (int i = 0; i < range; i++)
		{
			chkArray[i] = 0;
		}

		//do the repititions
		int rnValue;
		for (int i = 0; i < repetitions; i++)
		{
			rnValue = GetRandomInt(low, low + range);
			if ((rnValue < low) || (rnValue > (low + range)))
			{
				Console.WriteLine("ERRROR, out of range" + rnValue);
			}

			chkArray[rnValue - low]++;
		}

		//print analysis of random number distribbution
		Console.WriteLine("Int distribution from:" + low + " to " + (low + range));
		for (int i = 0; i < range + 1; i++)
		{
			int low_int = low + i;
			Console.WriteLine(low_int + ": " + chkArray[i]);
		}
	}

	// just a testing method for use mostly in debug
	public static void TestRandomFloat(float low, float range, int repetitions)
	{
		//check the inputs
		if (range < 0.0f || repetitions < 1)
		{
			Console.WriteLine("ERRROR inputs out of range.");
			return;
		}

		//create a check array with 0 for each entry
		float[] chkArray = new float[(int)range];
		for (int i = 0; i < range; i++)
		{
			chkArray[i] = 0.0f;
		}

		//do the repititions
		float rnValue;
		for (int i = 0; i < repetitions; i++)
		{
			rnValue = GetRandomFloat(low, low + range);
			if ((rnValue < low) || (rnValue > (low + range)))
			{
				Console.WriteLine("ERRROR, out of range" + rnValue);
			}

			for (int j = 0; j < range; j++)
			{
				// The value goes into the first bucket whose upper edge is above it, so bucket j
				// counts [low + j, low + j + 1).
				if (rnValue < low + j + 1.0f)
				{
					chkArray[j]++;
					break;
				}
			}
		}

		//print analysis of random number distribbution
		Console.WriteLine("Float distribution from:" + low + " to " + (low + range));
		for (int i = 0; i < range; i++)
		{
			int low_int = (int)(low) + i;
			int high_int = low_int + 1;
			Console.WriteLine("" + low_int + " to " + high_int + ": " + chkArray[i]);
		}
	}
}
