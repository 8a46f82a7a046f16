using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// In-memory ban lists, each mirrored to a text file under Globals.IOPath\ServerConfig. Initialize
/// must run before any other member, or the lists are null.
/// </summary>
public static class BanList
{
	//lists of banned items
	public static List<string> nameBanList;
	public static List<string> ipBanList;

	//initialize method
	public static void Initialize()
	{
		LoadBannedNamesFile();
		LoadBannedIPsFile();
	}

	private static void LoadBannedNamesFile()
	{
		//load the banned names list
		try
		{
			//initialize the list
			nameBanList = new List<string>();

			//build the file name to load
			string ServerConfigFullPath = Globals.IOPath + "\\ServerConfig\\" + "BannedNames" + ".txt";

			//read the banned names from the file
			StreamReader srBannedNames = new StreamReader(ServerConfigFullPath);

			//read the first line
			string BannedName = null;
			// Blank lines are skipped. Other lines are lowercased, with no trimming.
			while ((BannedName = srBannedNames.ReadLine()) != null)
			{
				//add the name to the list
				if (BannedName != "")
				{
					nameBanList.Add(BannedName.ToLower());
				}
			}

			//close the file so it can be saved later
			srBannedNames.Close();

			Globals.refToMain.WriteToEventLog("Banned name list loaded.");
		}
		catch
		{
			//clear the list if there was an error
			nameBanList.Clear();

			// Any failure, such as a missing file, leaves the list empty, so the server runs with
			// no name bans. A partly read file is discarded too.
			Globals.refToMain.WriteToErrorLog(" *Exception loading BannedNames.txt.");
		}
	}

	private static void LoadBannedIPsFile()
	{
		//load the banned ips list
		try
		{
			//initialize the list
			ipBanList = new List<string>();

			//build the file name to load
			string ServerConfigFullPath = Globals.IOPath + "\\ServerConfig\\" + "BannedIPs" + ".txt";

			//read the banned ips from the file
			StreamReader srBannedIPlist = new StreamReader(ServerConfigFullPath);

			//read the first line
			string BannedIP = null;
			while ((BannedIP = srBannedIPlist.ReadLine()) != null)
			{
				//add the ip to the list
				if (BannedIP != "")
				{
					ipBanList.Add(BannedIP);
				}
			}

			//close the file so it can be saved later
			srBannedIPlist.Close();

			Globals.refToMain.WriteToEventLog("Banned IP list loaded.");
		}
		catch
		{
			//clear the list if there was an error
			ipBanList.Clear();

			Globals.refToMain.WriteToErrorLog(" *Exception loading BannedIPs.txt.");
		}
	}

	/// <summary>
	/// Matching ignores case because both sides are lowercased. A null name throws. An empty list
	/// returns false.
	/// </summary>
	public static bool PlayerIsOnBanList(string name)
	{
		//look through the banned name list for the name of the player
		foreach (string s in nameBanList)
		{
			//lower case  comparison
			if (s.ToLower() == name.ToLower())
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// This is an exact, case-sensitive string match against each stored entry.
	/// </summary>
	public static bool IPIsOnBanList(string ip)
	{
		//look through the banned ip list for the ip of the player
		foreach (string s in ipBanList)
		{
			if (s == ip)
			{
				return true;
			}
		}

		return false;
	}

	//ban the player  by name
	public static void BanPlayer(string name)
	{
		//if name != null
		if (name != null)
		{
			//add the name lowercase to the banned name list
			nameBanList.Add(name.ToLower());

			//save the list to the file
			SaveBannedNamesListToFile();

			//add message to log and broadcast the name was banned
			Globals.refToMain.WriteToConnectionLog(name + " was banned.");
			// An entry already on the list is added again. List.Remove in the unban methods drops
			// one copy per call, so a name banned twice needs two unbans. The broadcast still goes
			// out if saving failed, because the save logs the error instead of throwing.
			GALLAVOServer.BroadCast(name + " was banned.");
		}
	}

	//ban the player details by ip
	public static void BanIP(string ip)
	{
		//if the ip != null
		if (ip != null)
		{
			//add the ip to the ipbanlist
			ipBanList.Add(ip);

			//save the ip to the file
			SaveBannedIPListToFile();

			//add message to log and broadcast that ip was banned
			Globals.refToMain.WriteToConnectionLog(ip + " was banned.");
			GALLAVOServer.BroadCast(ip + " was banned.");
		}
	}

	//unban the player name
	public static void UnBanName(string name)
	{
		//try to remove the name
		if (BanList.nameBanList.Remove(name.ToLower()))
		{
			//save the list to the file
			SaveBannedNamesListToFile();

			//add message to log and broadcast the name was unbanned
			Globals.refToMain.WriteToConnectionLog("Removed " + name + " from ban list.");
			GALLAVOServer.BroadCast(name + " was unbanned.");
		}
		else
		{
			//add message to log that the name was not found
			Globals.refToMain.WriteToConnectionLog(name + " is not on the ban list.");
		}
	}

	//unban the player ip
	public static void UnBanIP(string ip)
	{
		// Matching is exact, and only the first matching entry is removed.
		if (BanList.ipBanList.Remove(ip))
		{
			//save the list to the file
			SaveBannedIPListToFile();

			//add message to log and broadcast the ip was unbanned
			Globals.refToMain.WriteToConnectionLog("Removed " + ip + " from ban list.");
			GALLAVOServer.BroadCast(ip + " was unbanned.");
		}
		else
		{
			//add message to log that the ip was not found
			Globals.refToMain.WriteToConnectionLog(ip + " is not on the ban list.");
		}
	}

	//to string method for banned names
	public static string ToStringBannedNames()
	{
		//string to return
		string returnString = "Banned Player Names" + Environment.NewLine + Environment.NewLine;

		//loop through and add each name on a seperate line
		foreach (string s in nameBanList)
		{
			// With an empty list only the header and a blank line are returned.
			returnString += s + Environment.NewLine;
		}

		return returnString;
	}

	//to string method for banned ips
	public static string ToStringBannedIPs()
	{
		//string to return
		string returnString = "Banned IPs" + Environment.NewLine + Environment.NewLine;

		//loop through and add each ip on a seperate line
		foreach (string s in ipBanList)
		{
			returnString += s + Environment.NewLine;
		}

		return returnString;
	}

	/// <summary>
	/// The file is overwritten with the whole list, and every name is lowercased. A write failure
	/// is logged and the in-memory list is kept.
	/// </summary>
	public static void SaveBannedNamesListToFile()
	{
		try
		{
			//add the file location to the IO directory
			string ServerConfigFullPath = Globals.IOPath + "\\ServerConfig\\" + "BannedNames" + ".txt";

			//make a streamwriter to write the file contents
			StreamWriter swBannedNames = new StreamWriter(ServerConfigFullPath);

			//loop and print all banned names
			foreach (string bannedName in nameBanList)
			{
				swBannedNames.WriteLine(bannedName.ToLower());
			}

			//flush the cached bits and close the filestream
			swBannedNames.Flush();
			swBannedNames.Close();
		}
		catch
		{
			//there was a problem, log the error
			Globals.refToMain.WriteToErrorLog(" *Exception saving to BannedNames.txt.");
		}
	}

	/// <summary>
	/// The file is overwritten with the whole list, with entries written as stored. A failure is
	/// only logged.
	/// </summary>
	public static void SaveBannedIPListToFile()
	{
		try
		{
			//add the file locaiton to the IO directory
			string ServerConfigFullPath = Globals.IOPath + "\\ServerConfig\\" + "BannedIPs" + ".txt";

			//make a stream writer to write the banned ip list
			StreamWriter swBannedIPs = new StreamWriter(ServerConfigFullPath);

			//loop and print all banned ips
			foreach (string bannedIP in ipBanList)
			{
				swBannedIPs.WriteLine(bannedIP);
			}

			//flush the cached bits and close the filestream
			swBannedIPs.Flush();
			swBannedIPs.Close();
		}
		catch
		{
			//there was a prblem, log the error
			Globals.refToMain.WriteToErrorLog(" *Exception saving to BannedIPstxt.");
		}
	}
}
