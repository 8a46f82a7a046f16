using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// In-memory reserve list, mirrored to Globals.IOPath\ServerConfig\ReserveList.txt in the manner
/// of the ban lists. Entries on it may take the reserve slots. Initialize must run before any other
/// member, or the list is null.
/// </summary>
public static class ReserveList
{
	//list of reserved names
	public static List<string> reserveList;

	//initialize method
	public static void Initialize()
	{
		LoadReserveListFile();
	}

	private static void LoadReserveListFile()
	{
		//load the reserve list
		try
		{
			//initialize the list
			reserveList = new List<string>();

			//build the file name to load
			string ServerConfigFullPath = Globals.IOPath + "\\ServerConfig\\" + "ReserveList" + ".txt";

			//read the reserved names from the file
			StreamReader srReserveList = new StreamReader(ServerConfigFullPath);

			//read each line, skipping blank ones
			string reservedName = null;
			while ((reservedName = srReserveList.ReadLine()) != null)
			{
				//add the name to the list
				if (reservedName != "")
				{
					reserveList.Add(reservedName);
				}
			}

			//close the file so it can be saved later
			srReserveList.Close();

			Globals.refToMain.WriteToEventLog("Reserve list loaded.");
		}
		catch
		{
			//clear the list if there was an error
			reserveList.Clear();

			Globals.refToMain.WriteToErrorLog(" *Exception loading ReserveList.txt.");
		}
	}

	/// <summary>
	/// Matching ignores case because both sides are lowercased.
	/// </summary>
	public static bool PlayerIsOnReserveList(string name)
	{
		//look through the reserve list for the name of the player
		foreach (string s in reserveList)
		{
			//lower case comparison
			if (s.ToLower() == name.ToLower())
			{
				return true;
			}
		}

		return false;
	}

	//add the player to the reserve list
	public static void AddPlayerToReserveList(string name)
	{
		//if name != null
		if (name != null)
		{
			//add the name lowercase to the reserve list
			reserveList.Add(name.ToLower());

			//save the list to the file
			SaveReserveListToFile();

			//add message to log
			Globals.refToMain.WriteToConnectionLog(name + " was added to the reserve list.");
		}
	}

	//remove the player from the reserve list
	public static void RemovePlayerFromReserveList(string name)
	{
		//try to remove the name
		if (reserveList.Remove(name.ToLower()))
		{
			//save the list to the file
			SaveReserveListToFile();

			//add message to log
			Globals.refToMain.WriteToConnectionLog("Removed " + name + " from reserve list.");
		}
		else
		{
			//add message to log that the name was not found
			Globals.refToMain.WriteToConnectionLog(name + " is not on the reserve list.");
		}
	}

	//to string method for the reserve list
	public static string ToStringReserveList()
	{
		//string to return
		string returnString = "Reserve List" + Environment.NewLine + Environment.NewLine;

		//loop through and add each name on a seperate line
		foreach (string s in reserveList)
		{
			returnString += s + Environment.NewLine;
		}

		return returnString;
	}

	/// <summary>
	/// The file is overwritten with the whole list. A write failure is logged and the in-memory
	/// list is kept.
	/// </summary>
	public static void SaveReserveListToFile()
	{
		try
		{
			//add the file location to the IO directory
			string ServerConfigFullPath = Globals.IOPath + "\\ServerConfig\\" + "ReserveList" + ".txt";

			//make a streamwriter to write the file contents
			StreamWriter swReserveList = new StreamWriter(ServerConfigFullPath);

			//loop and print all reserved names
			foreach (string reservedName in reserveList)
			{
				swReserveList.WriteLine(reservedName);
			}

			//flush the cached bits and close the filestream
			swReserveList.Flush();
			swReserveList.Close();
		}
		catch
		{
			//there was a problem, log the error
			Globals.refToMain.WriteToErrorLog(" *Exception saving to ReserveList.txt.");
		}
	}
}
