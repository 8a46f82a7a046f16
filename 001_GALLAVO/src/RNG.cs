using System;
using System.Linq;

public static class RNG
{
	/* Our solution to a globally-available random number generator.
	 * */
	private static Random random = new Random();
	
	/// <summary>
	/// max is inclusive. min above max makes Random.Next throw, and max of Int32.MaxValue
	/// overflows.
	/// </summary>
	public static int GetRandomInt(int min, int max)
	{
		return random.Next(min, max + 1);
	}
	
	public static float GetRandomFloat(float min, float max)
	{
		// Result lies in [min, max), since NextDouble is below 1.
		return min + (float)random.NextDouble() * (max - min);
	}
	
	public static void TestRandomInt(int low, int range, int repetitions)
	{
		/*
		 * example: low = 5, range = 5, repetitions = 20
		 */
		
		if (range < 0 || repetitions < 1)
		{
			Console.WriteLine("ERROR inputs out of range.");
			return;
		}
		
		// Set up table based on range of output.
		int[] table = new int[range + 1];
		for (int i = 0; i < range; i++)
		{
			table[i] = 0;
		}
		
		// Generate number, convert number to index, increment
		// counter at index value
		int result;
		// Both ends are inclusive, so there are range + 1 buckets. Example: low 5, range 5 gives
		// buckets 5 to 10.
		for (int i = 0; i < repetitions; i++)
		{
			result = RNG.GetRandomInt(low, low + range);
			
			// Make sure we got a result within range
			if (result < low || result > low + range)
			{
				Console.WriteLine("ERROR, out of range" + result.ToString());				
			}
			table[result - low]++;
		}
		int tableValue;
		int displayValue = low + range;
		Console.WriteLine("Int distribution from:" + low.ToString() + " to " + displayValue.ToString());
			
		// Display the contents of the table
		for (int i = 0; i < range + 1; i++)
		{
			tableValue = low + i;
			Console.WriteLine(tableValue.ToString() + ": " + table[i]);
		}
	}
	
	public static void TestRandomFloat(float low, float range, int repetitions)
	{
		/*
		 * example: low = 5, range = 5, repetitions = 20
		 */
		
		if (range < 0 || repetitions < 1)
		{
			Console.WriteLine("ERROR inputs out of range.");
			return;
		}
		
		// Set up table based on range of output.
		float[] table = new float[(int)range];
		for (int i = 0; i < (int)range; i++)
		{
			table[i] = 0;
		}
		
		// Generate number, convert number to index, increment
		// counter at index value
		float result;
		// Buckets are one unit wide from low, and (int)range of them are made. A fractional part
		// of range gets no bucket, so results there go uncounted.
		for (int i = 0; i < repetitions; i++)
		{
			result = RNG.GetRandomFloat(low, low + range);
			
			// Make sure we got a result within range
			if (result < low || result > low + range)
			{
				Console.WriteLine("ERROR, out of range" + result.ToString(System.Globalization.CultureInfo.InvariantCulture));				
			}
			for (int j = 0; j < (int)range; j++)
			{
				// Bucket j takes the first results below low + j + 1.
				if (result < low + j + 1)
				{
					table[j] = table[j] + 1;
					break;
				}
			}
		}
		int tableValue;
		int tableValuePlus1;
		float displayValue = low + range;
		Console.WriteLine("Float distribution from:" + low.ToString(System.Globalization.CultureInfo.InvariantCulture) + " to " + displayValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
			
		// Display the contents of the table
		for (int i = 0; i < (int)range; i++)
		{
			tableValue = (int)low + i;
			tableValuePlus1 = tableValue + 1;
			Console.WriteLine(tableValue.ToString() + " to " + tableValuePlus1.ToString() + ": " + table[i]);
		}
	}

}
