/*
 * Supplies random radio chatter for AI-controlled NPCs, with one attack list and one loiter list
 * per faction, plus a random phrase for kill messages. Initialize fills every list by calling the
 * per-list builders. Each builder assigns a new List and adds fixed strings to it.
 * GetAttackDialogue and GetLoiterDialogue pick a faction's list, draw an index through
 * RNG.GetRandomInt and return that entry; for any faction they do not handle, they return a fixed
 * placeholder line. All state lives in public static fields that start null, so Initialize must
 * run before either getter is called, while GetPlayerKilledString needs no setup and reads none of
 * the lists.
 */
using System;

public static class DialogueManager
{
	#region Memeber_Variables

	// AI Faction human NPC.
	public static System.Collections.Generic.List<string> NPCHumanAttackDialogueList;
	/// <summary>
	/// Attack lists hold combat lines and loiter lists hold idle chatter. Neither field has an
	/// initializer, so both are null until Initialize or the matching builder assigns them.
	/// </summary>
	public static System.Collections.Generic.List<string> NPCHumanLoiterDialogueList;

	// AI Faction Vulpan NPC.
	public static System.Collections.Generic.List<string> NPCVulpanAttackDialogueList;
	/// <summary>
	/// Vulpan lists, read by the Vulpan cases of both getters below.
	/// </summary>
	public static System.Collections.Generic.List<string> NPCVulpanLoiterDialogueList;

	// AI Faction Gruba NPC.
	public static System.Collections.Generic.List<string> NPCGrubaAttackDialogueList;
	/// <summary>
	/// Gruba lists, read by the Gruba cases of both getters below.
	/// </summary>
	public static System.Collections.Generic.List<string> NPCGrubaLoiterDialogueList;

	// AI Faction Mercenary NPC.
	public static System.Collections.Generic.List<string> NPCMercenaryAttackDialogueList;
	/// <summary>
	/// Mercenary lists, read by the Mercenary cases of both getters below.
	/// </summary>
	public static System.Collections.Generic.List<string> NPCMercenaryLoiterDialogueList;

	// AI Faction Space Blob Hunter NPC.
	public static System.Collections.Generic.List<string> NPCSpaceBlobHunterAttackDialogueList;
	/// <summary>
	/// Filled through Initialize by two private builders. The two getters in this class select only
	/// the Human, Gruba, Vulpan and Mercenary lists.
	/// </summary>
	public static System.Collections.Generic.List<string> NPCSpaceBlobHunterLoiterDialogueList;

	#endregion

	#region Common_Methods

	/// <summary>
	/// Builds all ten lists. Each builder assigns a fresh List before adding, so running this again
	/// replaces the lists rather than doubling their entries. The builders do not depend on one
	/// another, so their order here does not matter. Code that kept a reference to an earlier list
	/// keeps seeing that list's contents after a re-run.
	/// </summary>
	public static void Initialize()
	{
		InitializeHumanAttackDialogueList();
		InitializeHumanLoiterDialogueList();

		InitializeGrubaAttackDialogueList();
		InitializeGrubaLoiterDialogueList();

		InitializeVulpanAttackDialogueList();
		InitializeVulpanLoiterDialogueList();

		InitializeMercenaryAttackDialogueList();
		InitializeMercenaryLoiterDialogueList();

		// These two builders are private, so this call is the only way in this class to fill the
		// Space Blob Hunter lists.
		InitializeSpaceBlobHunterAttackDialogueList();
		InitializeSpaceBlobHunterLoiterDialogueList();
	}

	/// <summary>
	/// Returns a random combat line for the given faction. The switch chooses the list, an index is
	/// drawn with bounds 0 and Count - 1, the first and last valid positions, and that entry is
	/// returned. If Initialize has not run, the chosen field is null and reading its Count throws a
	/// NullReferenceException.
	/// </summary>
	public static string GetAttackDialogue(AIFaction faction)
	{
		// Every case overwrites this before it is used. The value 0 is never read as an index.
		int randomIndex = 0;

		// Only four factions have cases. Any other value skips the switch and reaches the default
		// line below without touching any list.
		switch (faction)
		{
			case AIFaction.Human:

				// The bounds passed are 0 and Count - 1. With the 38 Human attack lines built
				// below, that is 0 and 37. An empty list would give an upper bound of -1, and
				// indexing an empty list throws ArgumentOutOfRangeException whatever value is
				// drawn, so each list must keep at least one entry.
				randomIndex = RNG.GetRandomInt(0, NPCHumanAttackDialogueList.Count - 1);

				// The list indexed here must be the same list whose Count bounded the draw. If a
				// new case mixes two lists, the index can run past the end of the shorter one.
				return NPCHumanAttackDialogueList[randomIndex];

			case AIFaction.Gruba:

				// The Gruba attack list has 11 lines, so the bounds are 0 and 10.
				randomIndex = RNG.GetRandomInt(0, NPCGrubaAttackDialogueList.Count - 1);

				return NPCGrubaAttackDialogueList[randomIndex];

			case AIFaction.Vulpan:

				// The Vulpan attack list has 16 lines, so the bounds are 0 and 15.
				randomIndex = RNG.GetRandomInt(0, NPCVulpanAttackDialogueList.Count - 1);

				return NPCVulpanAttackDialogueList[randomIndex];

			case AIFaction.Mercenary:

				// The Mercenary attack list has 24 lines, so the bounds are 0 and 23.
				randomIndex = RNG.GetRandomInt(0, NPCMercenaryAttackDialogueList.Count - 1);

				return NPCMercenaryAttackDialogueList[randomIndex];
		}

		// Default dialogue.
		return "<Radio> ...";
	}

	/// <summary>
	/// Same selection scheme as GetAttackDialogue, applied to the loiter lists. It has the same
	/// four cases, the same requirement that Initialize has run, and the same default line for any
	/// other faction.
	/// </summary>
	public static string GetLoiterDialogue(AIFaction faction)
	{
		int randomIndex = 0;

		switch (faction)
		{
			case AIFaction.Human:

				// The Human loiter list has 88 lines, so the bounds are 0 and 87.
				randomIndex = RNG.GetRandomInt(0, NPCHumanLoiterDialogueList.Count - 1);

				// The list is only read, never changed, and nothing records earlier picks. The
				// same line can therefore come back on consecutive calls.
				return NPCHumanLoiterDialogueList[randomIndex];

			case AIFaction.Gruba:

				// The Gruba loiter list has 33 lines, so the bounds are 0 and 32.
				randomIndex = RNG.GetRandomInt(0, NPCGrubaLoiterDialogueList.Count - 1);

				return NPCGrubaLoiterDialogueList[randomIndex];

			case AIFaction.Vulpan:

				// The Vulpan loiter list has 17 lines, so the bounds are 0 and 16.
				randomIndex = RNG.GetRandomInt(0, NPCVulpanLoiterDialogueList.Count - 1);

				return NPCVulpanLoiterDialogueList[randomIndex];

			case AIFaction.Mercenary:

				// The Mercenary loiter list has 59 lines, so the bounds are 0 and 58.
				randomIndex = RNG.GetRandomInt(0, NPCMercenaryLoiterDialogueList.Count - 1);

				return NPCMercenaryLoiterDialogueList[randomIndex];
				
		}

		// Default dialogue.
		return "<Radio> ...";
	}

	#endregion

	#region Dialogues

	/// <summary>
	/// Replaces the Human attack list with a new one and fills it in a fixed order. The getters use
	/// position only as an index, so reordering or inserting lines changes which index gives which
	/// line but not how lines are chosen. Every entry starts with the same "&lt;Radio&gt; " prefix
	/// that the getters' default line carries.
	/// </summary>
	public static void InitializeHumanAttackDialogueList()
	{
		// Because a new list is assigned rather than the old one being cleared, calling this again
		// leaves exactly one copy of each line.
		NPCHumanAttackDialogueList = new System.Collections.Generic.List<string>();

		// Initialize NPC dialogues.
		NPCHumanAttackDialogueList.Add("<Radio> Waste them!");
		NPCHumanAttackDialogueList.Add("<Radio> You're dog meat bro!");
		NPCHumanAttackDialogueList.Add("<Radio> Let's do it for Johnny!");
		NPCHumanAttackDialogueList.Add("<Radio> Dude. Not cool!");
		NPCHumanAttackDialogueList.Add("<Radio> It ain't over 'til it's over, you son of a bitch!");

		// Each blank-line group holds five entries. This group therefore spans indices 5 to 9, and
		// the next group starts at 10.
		NPCHumanAttackDialogueList.Add("<Radio> Game over man. Game over!");
		NPCHumanAttackDialogueList.Add("<Radio> They killed Sarge. Those bastards!");
		NPCHumanAttackDialogueList.Add("<Radio> Die Scum!!!");
		NPCHumanAttackDialogueList.Add("<Radio> You killed my father. Prepare to die.");
		NPCHumanAttackDialogueList.Add("<Radio> What do you want your tombstone to say?");

		NPCHumanAttackDialogueList.Add("<Radio> You're outta here!");
		NPCHumanAttackDialogueList.Add("<Radio> They came from behind!");
		NPCHumanAttackDialogueList.Add("<Radio> I'll give you a war you won't believe!");
		NPCHumanAttackDialogueList.Add("<Radio> We don't take too kindly to scum like you!");
		NPCHumanAttackDialogueList.Add("<Radio> I'll see you in hell!");

		NPCHumanAttackDialogueList.Add("<Radio> I don't like you. He doesn't like you either.");
		NPCHumanAttackDialogueList.Add("<Radio> You've ruined your own systems. You'll not ruin ours!");
		NPCHumanAttackDialogueList.Add("<Radio> Get out of my system!");
		NPCHumanAttackDialogueList.Add("<Radio> Not while I'm on duty.");
		NPCHumanAttackDialogueList.Add("<Radio> Take that you bastards!");

		NPCHumanAttackDialogueList.Add("<Radio> Another day. Another dead pirate.");
		NPCHumanAttackDialogueList.Add("<Radio> Another day. Another dead alien.");
		NPCHumanAttackDialogueList.Add("<Radio> Incoming!");
		NPCHumanAttackDialogueList.Add("<Radio> On your six!");
		NPCHumanAttackDialogueList.Add("<Radio> Bad guys incoming!");

		NPCHumanAttackDialogueList.Add("<Radio> Multiple hostiles!");
		NPCHumanAttackDialogueList.Add("<Radio> You just signed your own death warrant!");
		NPCHumanAttackDialogueList.Add("<Radio> Hostiles detected!");
		NPCHumanAttackDialogueList.Add("<Radio> Isotopes hot and ready to burn!");
		NPCHumanAttackDialogueList.Add("<Radio> This is EXACTLY what I signed up for!");

		NPCHumanAttackDialogueList.Add("<Radio> Engaging with extreme prejudice!");
		NPCHumanAttackDialogueList.Add("<Radio> Blast you back to the rock you came from!");
		NPCHumanAttackDialogueList.Add("<Radio> Who should I send your remains to?");
		NPCHumanAttackDialogueList.Add("<Radio> Sensors ping red. Engage at will!");
		NPCHumanAttackDialogueList.Add("<Radio> Never give up, never surrender!");

		NPCHumanAttackDialogueList.Add("<Radio> Loosen up!");
		NPCHumanAttackDialogueList.Add("<Radio> Quiet...You smell that?");
		NPCHumanAttackDialogueList.Add("<Radio> You're gonna embiggen my confirmed kills!");
	}

	/// <summary>
	/// Replaces the Human loiter list, the longest list here at 88 entries. Some entries span two
	/// rows because they are joined with Environment.NewLine.
	/// </summary>
	public static void InitializeHumanLoiterDialogueList()
	{
		NPCHumanLoiterDialogueList = new System.Collections.Generic.List<string>();

		// Inititalize the common dialogue list.
		NPCHumanLoiterDialogueList.Add("<Radio> Wouldn't mind getting some of that Arcturian poontang...");
		NPCHumanLoiterDialogueList.Add("<Radio> Man they ain't paying us enough for this...");
		NPCHumanLoiterDialogueList.Add("<Radio> Have you noticed we are getting our asses kicked here?");
		NPCHumanLoiterDialogueList.Add("<Radio> They always said there were are monsters, but there are.");
		NPCHumanLoiterDialogueList.Add("<Radio> Remember: short, controlled bursts.");

		NPCHumanLoiterDialogueList.Add("<Radio> The waiting is the worst part.");
		NPCHumanLoiterDialogueList.Add("<Radio> Stand by to stand by...");
		NPCHumanLoiterDialogueList.Add("<Radio> Stand by to initiate release sequencer. On my mark. Five. Four.");
		NPCHumanLoiterDialogueList.Add("<Radio> This gonna be a stand up fight? Or another bug hunt?");
		NPCHumanLoiterDialogueList.Add("<Radio> We don't take too kindly to pirates around these parts.");

		NPCHumanLoiterDialogueList.Add("<Radio> We can't afford to let these bastards into our systems.");
		NPCHumanLoiterDialogueList.Add("<Radio> These Xindo are creeping me out man.");
		NPCHumanLoiterDialogueList.Add("<Radio> We're here to protect and serve.");
		NPCHumanLoiterDialogueList.Add("<Radio> Stay alert!");
		NPCHumanLoiterDialogueList.Add("<Radio> Stay frosty!");

		NPCHumanLoiterDialogueList.Add("<Radio> The stars shine like eyes.");
		NPCHumanLoiterDialogueList.Add("<Radio> Even the stars look brighter tonight.");
		NPCHumanLoiterDialogueList.Add("<Radio> What can change the nature of man?.");
		NPCHumanLoiterDialogueList.Add("<Radio> This might turn it around for the human race.");
		NPCHumanLoiterDialogueList.Add("<Radio> I'd be in professional sports if it wasn't for this bum leg.");

		// Environment.NewLine is "\r\n" on Windows and "\n" elsewhere. The length of this string
		// therefore differs by one character between platforms, which matters to any caller that
		// measures or pads the text.
		NPCHumanLoiterDialogueList.Add("<Radio> I once took a blaster to the knee. But due" + System.Environment.NewLine + "to modern medicine, it is now fully functional.");
		NPCHumanLoiterDialogueList.Add("<Radio> Our plan: Kill Them All.");
		NPCHumanLoiterDialogueList.Add("<Radio> The Xindo haven't won. I'm not dead yet.");
		NPCHumanLoiterDialogueList.Add("<Radio> We are but carbon based lifeforms.");
		NPCHumanLoiterDialogueList.Add("<Radio> 'Peace Through Superior Firepower' is my motto.");

		NPCHumanLoiterDialogueList.Add("<Radio> So this is space? It is sometimes called the final frontier ...");
		NPCHumanLoiterDialogueList.Add("<Radio> Welcome to the world of tomorrow.");
		NPCHumanLoiterDialogueList.Add("<Radio> I'd rather be playing a game of astro chicken.");
		NPCHumanLoiterDialogueList.Add("<Radio> The slick skin of the Xindo is like a Vorlian Mucus Worm.");
		// A second two-row entry. The break follows the comma, so the first row ends without a
		// trailing space.
		NPCHumanLoiterDialogueList.Add("<Radio> The battles are still being fought, planets are still dying," + System.Environment.NewLine + "and most of the time, no one seems to know why...");

		NPCHumanLoiterDialogueList.Add("<Radio> The Gruba are some cheeky bastards.");
		NPCHumanLoiterDialogueList.Add("<Radio> This might be the fall of the Federation.");
		NPCHumanLoiterDialogueList.Add("<Radio> The fleet is prepped and ready.");
		NPCHumanLoiterDialogueList.Add("<Radio> I never\uFEFF asked for this...");
		NPCHumanLoiterDialogueList.Add("<Radio> My vision is augmented.");

		NPCHumanLoiterDialogueList.Add("<Radio> He was a good pilot. What a rotten way to die.");
		NPCHumanLoiterDialogueList.Add("<Radio> Bravery is not a function of firepower, but it helps.");
		NPCHumanLoiterDialogueList.Add("<Radio> Every war is the result of a difference of opinion.");
		NPCHumanLoiterDialogueList.Add("<Radio> Engage only on your own terms.");
		NPCHumanLoiterDialogueList.Add("<Radio> You can't fight ideas with bullets.");

		NPCHumanLoiterDialogueList.Add("<Radio> You can't fight bullets with ideas.");
		NPCHumanLoiterDialogueList.Add("<Radio> Some pilot... maybe you should think about going back to school.");
		NPCHumanLoiterDialogueList.Add("<Radio> 10 Shield 10 Hull Armored Plate? Level 18? Ahh ahh ohhh!");
		NPCHumanLoiterDialogueList.Add("<Radio> Hokey religions and ancient weapons are no match for a good isotope.");
		NPCHumanLoiterDialogueList.Add("<Radio> Do you like movies about gladiators?");

		NPCHumanLoiterDialogueList.Add("<Radio> Zzzzzzz...");
		NPCHumanLoiterDialogueList.Add("<Radio> War. War never changes.");
		NPCHumanLoiterDialogueList.Add("<Radio> Try not to get yourself killed.");
		NPCHumanLoiterDialogueList.Add("<Radio> A lot of contacts on radar.");
		NPCHumanLoiterDialogueList.Add("<Radio> Sometimes it gets lonely out here.");

		NPCHumanLoiterDialogueList.Add("<Radio> All clear.");
		NPCHumanLoiterDialogueList.Add("<Radio> Multiple contacts.");
		NPCHumanLoiterDialogueList.Add("<Radio> Be careful out there.");
		NPCHumanLoiterDialogueList.Add("<Radio> Nothing to see here. Move along.");
		NPCHumanLoiterDialogueList.Add("<Radio> Stay safe out there.");

		NPCHumanLoiterDialogueList.Add("<Radio> I have a bad feeling about this.");
		NPCHumanLoiterDialogueList.Add("<Radio> Radar is lighting up.");
		NPCHumanLoiterDialogueList.Add("<Radio> Ever been in a Vulpan prison?");
		NPCHumanLoiterDialogueList.Add("<Radio> Roger that.");
		NPCHumanLoiterDialogueList.Add("<Radio> Negative.");

		NPCHumanLoiterDialogueList.Add("<Radio> I love you Sarge.");
		NPCHumanLoiterDialogueList.Add("<Radio> We are just here to follow orders.");
		NPCHumanLoiterDialogueList.Add("<Radio> Ever thought about the duality of man?");
		NPCHumanLoiterDialogueList.Add("<Radio> After duty let's go for a burger. Ha. Ha. Ha.");
		NPCHumanLoiterDialogueList.Add("<Radio> You hear about the Frontier Fleet?");

		NPCHumanLoiterDialogueList.Add("<Radio> Damn pirates, getting bolder each day.");
		NPCHumanLoiterDialogueList.Add("<Radio> Cut the chatter Red 2.");
		NPCHumanLoiterDialogueList.Add("<Radio> See the world they said...");
		NPCHumanLoiterDialogueList.Add("<Radio> Kill intelligent races they said...");
		NPCHumanLoiterDialogueList.Add("<Radio> Wasn't like this back in the Frontier days.");

		NPCHumanLoiterDialogueList.Add("<Radio> I'm telling you there's no such things as Pumas.");
		NPCHumanLoiterDialogueList.Add("<Radio> The best defense is a good isotope.");
		NPCHumanLoiterDialogueList.Add("<Radio> ...glorified janitor, just cleaning space trash...");
		NPCHumanLoiterDialogueList.Add("<Radio> Getting some unusual readings here.");
		NPCHumanLoiterDialogueList.Add("<Radio> It's ANOMALY not Anal-moley!");

		NPCHumanLoiterDialogueList.Add("<Radio> That was the biggest Space Blob I have ever seen.");
		NPCHumanLoiterDialogueList.Add("<Radio> That was the second biggest Space Blob I have ever seen.");
		NPCHumanLoiterDialogueList.Add("<Radio> That was the biggest Nebula Wisp I've ever seen.");
		NPCHumanLoiterDialogueList.Add("<Radio> War. War has changed ...");
		NPCHumanLoiterDialogueList.Add("<Radio> War. War is the same as always ...");

		NPCHumanLoiterDialogueList.Add("<Radio> All warfare is based on deception.");
		NPCHumanLoiterDialogueList.Add("<Radio> Don't talk to me right now.");
		NPCHumanLoiterDialogueList.Add("<Radio> Why do that to a perfectly cromulent gun ship?");
		// Here the break follows ", " with a space, so the first row of this entry ends in a
		// trailing space.
		NPCHumanLoiterDialogueList.Add("<Radio> For the worst thing that could possibly happen, " + System.Environment.NewLine + "this is actually going extremely well...");
		NPCHumanLoiterDialogueList.Add("<Radio> What if your face was a mirror?");

		NPCHumanLoiterDialogueList.Add("<Radio> Ever notice the word 'bed' looks like a bed?");
		NPCHumanLoiterDialogueList.Add("<Radio> Detecting some strange vapors. We should investigate....");
		NPCHumanLoiterDialogueList.Add("<Radio> Their chief weapons are surprise and fear.");
	}

	/// <summary>
	/// Replaces the Gruba attack list with 11 lines. It must stay non-empty, because
	/// GetAttackDialogue uses Count - 1 as its upper bound.
	/// </summary>
	public static void InitializeGrubaAttackDialogueList()
	{
		NPCGrubaAttackDialogueList = new System.Collections.Generic.List<string>();

		// Initialize NPC dialogues.
		NPCGrubaAttackDialogueList.Add("<Radio> Tidings of doom, I bring!");
		NPCGrubaAttackDialogueList.Add("<Radio> Incinerate them!");
		NPCGrubaAttackDialogueList.Add("<Radio> Your race is inferior!");
		NPCGrubaAttackDialogueList.Add("<Radio> Prepare for oblivion!");
		// The same text is also added to the Human and Mercenary attack lists. Changing it here
		// does not change the other two lists.
		NPCGrubaAttackDialogueList.Add("<Radio> You've ruined your own systems. You'll not ruin ours!");

		NPCGrubaAttackDialogueList.Add("<Radio> Your technology is no match!");
		NPCGrubaAttackDialogueList.Add("<Radio> Prepare for assimilation!");
		NPCGrubaAttackDialogueList.Add("<Radio> You will die in pain!");
		NPCGrubaAttackDialogueList.Add("<Radio> Prepare to be destroyed!");
		NPCGrubaAttackDialogueList.Add("<Radio> Anything you think can be held against you!");
		NPCGrubaAttackDialogueList.Add("<Radio> The black wind howls...");
	}

	/// <summary>
	/// Replaces the Gruba loiter list with 33 lines. The last group holds three entries, not five.
	/// </summary>
	public static void InitializeGrubaLoiterDialogueList()
	{
		NPCGrubaLoiterDialogueList = new System.Collections.Generic.List<string>();

		// Inititalize the common dialogue list.
		NPCGrubaLoiterDialogueList.Add("<Radio> Are you afraid? What is it you fear?");
		NPCGrubaLoiterDialogueList.Add("<Radio> All that we know, the unknown knows.");
		NPCGrubaLoiterDialogueList.Add("<Radio> There are no answers. Only questions.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Brought into this emptiness. Never hope or choice.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Emotionless and cold. This is life.");

		NPCGrubaLoiterDialogueList.Add("<Radio> Existence for a purpose, you'll never find.");
		NPCGrubaLoiterDialogueList.Add("<Radio> So uncivilized, Humans are.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Belligerent and aggressive in the extreme, the Xindo are.");
		NPCGrubaLoiterDialogueList.Add("<Radio> The chains that bind us, grow stronger.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Servants we are, of a power that has slept for ages.");

		NPCGrubaLoiterDialogueList.Add("<Radio> Servants we are, of a far greater power.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Scanners clear.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Scanning ...");
		NPCGrubaLoiterDialogueList.Add("<Radio> Scanners show multiple anomalies.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Diagnostics initiated.");

		NPCGrubaLoiterDialogueList.Add("<Radio> Systems normal.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Deep space scan initiated.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Analyzing ...");
		NPCGrubaLoiterDialogueList.Add("<Radio> Hostile units detected.");
		NPCGrubaLoiterDialogueList.Add("<Radio> A strange disturbance, there is ...");

		NPCGrubaLoiterDialogueList.Add("<Radio> If we do not end the war, the war will end us.");
		NPCGrubaLoiterDialogueList.Add("<Radio> The end of war, only the dead have seen ...");
		NPCGrubaLoiterDialogueList.Add("<Radio> Destroyed by a Space Blob, you are likely to be.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Prepare for unforseen consequences ...");
		NPCGrubaLoiterDialogueList.Add("<Radio> Avoid harmful objects.");

		NPCGrubaLoiterDialogueList.Add("<Radio> Electromagentic fluxes detected.");
		NPCGrubaLoiterDialogueList.Add("<Radio> He who controls the past, commands the future.");
		NPCGrubaLoiterDialogueList.Add("<Radio> He who commands the future, conquers the past.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Explode itself, a planet does not ...");
		NPCGrubaLoiterDialogueList.Add("<Radio> A knife is being twisted, in the hole of how it is.");

		NPCGrubaLoiterDialogueList.Add("<Radio> We see all, but do nothing.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Infinite planes of the random, the Universe is composed of.");
		NPCGrubaLoiterDialogueList.Add("<Radio> Interspecies mating, always a challenge it is.");
	}

	/// <summary>
	/// Replaces the Vulpan attack list with 16 lines. The last group holds six entries, so group
	/// boundaries no longer fall on multiples of five after index 10.
	/// </summary>
	public static void InitializeVulpanAttackDialogueList()
	{
		NPCVulpanAttackDialogueList = new System.Collections.Generic.List<string>();

		// Initialize NPC dialogues.
		NPCVulpanAttackDialogueList.Add("<Radio> Death shall have no dominion!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> Dieeee!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> You no chance to survive make your time!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> You will die in pain!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> Obliteraaaaate!!!");

		NPCVulpanAttackDialogueList.Add("<Radio> Annihilaaaaate!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> All your base are belong to us!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> Grarrrr!!");
		NPCVulpanAttackDialogueList.Add("<Radio> Aiieeeee!!");
		NPCVulpanAttackDialogueList.Add("<Radio> Grrrrrr!!");

		NPCVulpanAttackDialogueList.Add("<Radio> You are on way to destruction!");
		NPCVulpanAttackDialogueList.Add("<Radio> We the reinforcements!");
		NPCVulpanAttackDialogueList.Add("<Radio> It bleeds we can kill it!");
		NPCVulpanAttackDialogueList.Add("<Radio> I make weapons from your bones!!");
		NPCVulpanAttackDialogueList.Add("<Radio> For great justice!!!");
		NPCVulpanAttackDialogueList.Add("<Radio> Son I am dissapoint!!!");
	}

	/// <summary>
	/// Replaces the Vulpan loiter list with 17 lines. The final group holds two entries.
	/// </summary>
	public static void InitializeVulpanLoiterDialogueList()
	{
		NPCVulpanLoiterDialogueList = new System.Collections.Generic.List<string>();

		// Inititalize the common dialogue list.
		NPCVulpanLoiterDialogueList.Add("<Radio> The weak suffer. We endure.");
		NPCVulpanLoiterDialogueList.Add("<Radio> You suffer. But why?");
		NPCVulpanLoiterDialogueList.Add("<Radio> Main screen turn on.");
		NPCVulpanLoiterDialogueList.Add("<Radio> We get signal ...");
		NPCVulpanLoiterDialogueList.Add("<Radio> What happen?");

		NPCVulpanLoiterDialogueList.Add("<Radio> Set up us the bomb?");
		NPCVulpanLoiterDialogueList.Add("<Radio> Need something shoot at.");
		NPCVulpanLoiterDialogueList.Add("<Radio> System scanner active.");
		NPCVulpanLoiterDialogueList.Add("<Radio> War was beginning ...");
		NPCVulpanLoiterDialogueList.Add("<Radio> Run system scanner...");

		NPCVulpanLoiterDialogueList.Add("<Radio> All system normal.");
		NPCVulpanLoiterDialogueList.Add("<Radio> I win MukTuk eating contest.");
		NPCVulpanLoiterDialogueList.Add("<Radio> Are pawns of dark powers?");
		NPCVulpanLoiterDialogueList.Add("<Radio> We know what you doing.");
		NPCVulpanLoiterDialogueList.Add("<Radio> All your base ...");

		NPCVulpanLoiterDialogueList.Add("<Radio> Son I am dissapoint.");
		NPCVulpanLoiterDialogueList.Add("<Radio> Is alarm existed?");
	}

	/// <summary>
	/// Replaces the Mercenary attack list with 24 lines. As in every builder, the new list is
	/// assigned before any Add, because calling Add on a field that is still null would throw.
	/// </summary>
	public static void InitializeMercenaryAttackDialogueList()
	{
		// Initialize NPC dialogues.
		NPCMercenaryAttackDialogueList = new System.Collections.Generic.List<string>();
		NPCMercenaryAttackDialogueList.Add("<Radio> Not in my Dojo!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Die Scum!");
		NPCMercenaryAttackDialogueList.Add("<Radio> You killed my father. Prepare to die.");
		NPCMercenaryAttackDialogueList.Add("<Radio> Time to die!");
		NPCMercenaryAttackDialogueList.Add("<Radio> You're outta here!");

		NPCMercenaryAttackDialogueList.Add("<Radio> I'll give you a war you won't believe!");
		NPCMercenaryAttackDialogueList.Add("<Radio> You've ruined your own systems. You'll not ruin ours!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Pain and suffering will strike you!");
		NPCMercenaryAttackDialogueList.Add("<Radio> See you in hell!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Incinerate them!");

		NPCMercenaryAttackDialogueList.Add("<Radio> Destroy them!");
		NPCMercenaryAttackDialogueList.Add("<Radio> We'll bury you in a lunchbox!");
		NPCMercenaryAttackDialogueList.Add("<Radio> You wanna ride the worm? Okay, I let you ride the worm!");
		NPCMercenaryAttackDialogueList.Add("<Radio> No one has ever drawn blood from me and lived!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Somebody better call a Medic!");

		NPCMercenaryAttackDialogueList.Add("<Radio> FINISH HIM!");
		NPCMercenaryAttackDialogueList.Add("<Radio> I'll sleep in your bloody carcass tonight!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Choke on this you Gungan molesting Blob licker!");
		NPCMercenaryAttackDialogueList.Add("<Radio> We're taking the road to Hell you're riding shotgun!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Damn!!! I just got a new paint job!");

		NPCMercenaryAttackDialogueList.Add("<Radio> I'll make weapons from your bones!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Get out of my system now!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Easier than hunting Womp Rats back in Beggars Canyon!");
		NPCMercenaryAttackDialogueList.Add("<Radio> Step up to red alert.");
	}

	/// <summary>
	/// Replaces the Mercenary loiter list with 59 lines. Several entries match lines in the Human
	/// loiter list, but each list is built separately, so editing one leaves the other unchanged.
	/// </summary>
	public static void InitializeMercenaryLoiterDialogueList()
	{
		NPCMercenaryLoiterDialogueList = new System.Collections.Generic.List<string>();

		// Inititalize the common dialogue list.
		NPCMercenaryLoiterDialogueList.Add("<Radio> Let's not kid ourselves, we are getting our asses handed to us by the Xindo.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I could tell you what's happening, but it wouldn't really tell you what's happening...");
		NPCMercenaryLoiterDialogueList.Add("<Radio> This is not a democracy. We are a collection of scientists and astronauts..");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Let's not kid ourselves, we are getting our asses handed to us by the Xindo.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I say nuke their home planet from orbit. It's the only way to be sure.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> Gotta destroy them all.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Looks like we've finally found a new place to call home.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> If Hell ever existed, this is it.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I've led five separate invasions against the Swarm.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I like your gumption son.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> I never\uFEFF asked for this...");
		NPCMercenaryLoiterDialogueList.Add("<Radio> My vision is augmented.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> He was a good man. What a rotten way to die.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Bravery is not a function of firepower, but it helps.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Every war is the result of a difference of opinion.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> Engage only on your own terms.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> You can't fight neuralium warheads with ideas.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> You can't fight ideas with bullets.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Some pilot... maybe you should think about going back to school.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Looks like I picked the wrong week to quit drinking.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> Looks like I picked the wrong week to quit amphetamines.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> No, it's not what you think. It's much, much worse ...");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Hokey religions and ancient weapons are no match for a good isotope.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Damn. I think my guidance system OS has a virus.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> 4 Shield 4 Hull Armored Plate? Level 18? Ahh ahh ohh!");

		NPCMercenaryLoiterDialogueList.Add("<Radio> Zzzzzzz...");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I don't like you. He doesn't like you either.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Watch yourself in my system.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> You can have our technology for a price.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Yawn ...");

		NPCMercenaryLoiterDialogueList.Add("<Radio> We don't trust outsiders.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Don't shoot me and I won't shoot you.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> We don't take too kindly to outsiders around here.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> The Xindo will destroy us all.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Entering Xindo space is a suicide mission.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> Damn! Those bastards are gonna pay for ruining my ride.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Dont Shoot! I'm with the science team.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> You want ANOTHER medical?");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Seems like we're in a maze of twisted passages, all alike.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Seems like we're in a maze of twisted passages, all the same.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> That's the second biggest Space Blob I've ever seen.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Prepare for unforseen consequences.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> War. War never changes.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Its dangerous to go alone.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Its gonna be a long, hard war. But who knows?");

		NPCMercenaryLoiterDialogueList.Add("<Radio> War has changed ...");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Dirty pirates? They're all dirty pirates!");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I'm dispensing justice, one shot at a time.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> This system is tough and it's about to get tougher.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> After this I'm cashing in my credits for a new way of life.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> Don't talk to me right now.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Are there pirates in hell?");
		NPCMercenaryLoiterDialogueList.Add("<Radio> This is space. It's sometimes called the final frontier.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> A planet doesn't just explode itself?");
		NPCMercenaryLoiterDialogueList.Add("<Radio> I always wanted to save the planet.");

		NPCMercenaryLoiterDialogueList.Add("<Radio> There are no answers, only choices.");
		NPCMercenaryLoiterDialogueList.Add("<Radio> What if your face was a mirror?");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Ever notice the word 'bed' looks like a bed?");
		NPCMercenaryLoiterDialogueList.Add("<Radio> Detecting some strange vapors. We should investigate....");
	}

	/// <summary>
	/// Private, unlike the other builders, so it runs only through Initialize. The list gets one
	/// entry, a single space, which keeps Count at 1 so that a Count - 1 bound would be 0 rather
	/// than -1.
	/// </summary>
	private static void InitializeSpaceBlobHunterAttackDialogueList()
	{
		// Initialize NPC dialogues.
		NPCSpaceBlobHunterAttackDialogueList = new System.Collections.Generic.List<string>();
		NPCSpaceBlobHunterAttackDialogueList.Add(" ");
	}

	/// <summary>
	/// Same arrangement as the attack builder above: one single-space entry, and the builder is
	/// reachable only through Initialize.
	/// </summary>
	private static void InitializeSpaceBlobHunterLoiterDialogueList()
	{
		NPCSpaceBlobHunterLoiterDialogueList = new System.Collections.Generic.List<string>();

		// Inititalize the common dialogue list.
		NPCSpaceBlobHunterLoiterDialogueList.Add(" ");
	}

	/// <summary>
	/// Returns the middle phrase of a kill message. Each phrase begins and ends with a space, so
	/// joining a name, this phrase and another name directly gives a properly spaced sentence. It
	/// reads no list, so it works whether or not Initialize has run.
	/// </summary>
	public static string GetPlayerKilledString()
	{
		// Draws with bounds 1 and 10, which match the ten cases below one for one.
		int randomIndex = RNG.GetRandomInt(1, 10);

		// Each case returns immediately, so no case falls through into the next.
		switch (randomIndex)
		{
			case 1:
				return " was annihilated by ";

			case 2:
				return " was incinerated by ";

			case 3:
				return " was blasted to pieces by ";

			case 4:
				return " was obliterated by ";

			case 5:
				return " was turned into space dust by ";

			case 6:
				return " was seriously killed by ";

			case 7:
				return " just got served by ";

			case 8:
				return " was reduced to ashes by ";

			case 9:
				return " was terminated by ";

			case 10:
				return " was vaporized by ";
		}

		// Reached only when the drawn value is outside 1 to 10. In that situation the result is
		// the same phrase as case 2.
		return " was incinerated by ";
	}

	#endregion
}
