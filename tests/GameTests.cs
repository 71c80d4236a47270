/*
 * Plays the game through the example's scenes and commands, as a user would, and checks what
 * each part yields. The game keeps its state in statics, so the tests run one at a time, each in
 * a new working directory (no save yet) with those statics back at their start values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// This collects everything the game prints, including sounds, scenes and links. Count searches
	/// it for plain text.
	/// </summary>
	private readonly StringWriter output = new StringWriter ();
	
	public GameTests ()
	{
		// Every test gets a new directory, so no PlayerPrefs.txt exists there. PlayerPrefs rereads
		// its keys whenever the full path changes, so keys cached by an earlier test are dropped.
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		// Every static field that is neither const nor readonly goes to its type's default (0,
		// false or null), not to its initializer. Readonly fields keep the objects they hold.
		foreach (Type type in typeof (PlayerStats).Assembly.GetTypes ())
			foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
		// Output is redirected before Start, so the "scene: Title" line is captured too.
		Console.SetOut (output);
		Program.Start ();
	}
	
	private static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Program.Run (command);
	}
	
	/// <summary>
	/// These helpers throw when the path finds no active object. Count counts every match in all
	/// the output so far.
	/// </summary>
	private static string Text (string path) => GameObject.Find (path).GetComponent<TextMesh> ().text;
	private static int Bar (string row) => GameObject.Find (row + "/BarStat/StatBar").GetComponent<StatBar> ().value;
	private static float X (string path) => GameObject.Find (path).transform.position.x;
	private int Count (string line) => Regex.Matches (output.ToString (), Regex.Escape (line)).Count;
	
	/// <summary>
	/// This builds Title again in the same process, so its scripts wake anew and read whatever has
	/// been saved.
	/// </summary>
	private static void LoadTitle ()
	{
		SceneManager.LoadScene ("Title");
		Engine.Frame ();
	}
	
	// From the title to the gym, as ROCKY with speed and strength 6, against the first opponent.
	private static void ToGym ()
	{
		// Each fade takes 25 frames of 0.02 s. "wait 1" is enough for the fade-out and for the Ads
		// scene to hand over.
		Run ("click ButtonPlay", "wait 1", "click Name", "type ROCKY", "key Return");
		// The five rounds spend all 10 pool points.
		for (int point = 0; point < 5; point++)
			Run ("click 04Speed/+", "click 05Strength/+");
		Run ("click ButtonContract", "wait 1", "click Opponents/Opponent1", "click ButtonGym", "wait 1");
	}
	
	// The opponent's rolled stats are set so that the outcome is fixed: two knockdowns to win,
	// and no health back between hits.
	private static void ToFight (int opponentSpeed, int opponentStrength)
	{
		ToGym ();
		Opponent.speed = opponentSpeed;
		Opponent.strength = opponentStrength;
		Opponent.energy = 2;
		Opponent.cardio = 0;
		Run ("click ButtonPoster", "wait 1", "click ButtonFight", "wait 1");
	}
	
	// Plays on until the result button shows, and returns the counts that were shown.
	private static HashSet<string> FightToEnd (bool punching)
	{
		HashSet<string> counts = new HashSet<string> ();
		// The loop stops after at most 900 steps of 0.1 s, which is 90 s of game time, or sooner
		// once the result button is active.
		for (int step = 0; step < 900 && GameObject.Find ("GameLogic/ButtonResult") == null; step++)
		{
			if (punching)
				Run ("key a");
			Run ("wait 0.1");
			counts.Add (Text ("Counter"));
		}
		return counts;
	}
	
	// Runs the start as a new process in this directory, on these commands.
	private static string Play (params string[] commands)
	{
		// The program runs as its own process in this working directory, so a save written by one
		// Play call is there for the next. Closing standard input makes ReadLine return null and
		// ends Main.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process process = Process.Start (start);
		process.StandardInput.Write (string.Join ("\n", commands));
		process.StandardInput.Close ();
		string printed = process.StandardOutput.ReadToEnd ();
		process.WaitForExit ();
		return printed;
	}
	
	[Fact]
	public void TitleOffersANewGameWithoutASaveAndLoadingWithOne ()
	{
		Assert.NotNull (GameObject.Find ("ButtonPlay"));
		// With no save, only the new-game button is active.
		Assert.Null (GameObject.Find ("ButtonLoad"));
		
		// musicOff is set back to false before the reload, so the true seen afterwards can only
		// come from the saved file.
		PlayerStats.Save ();
		Functions.musicOff = true;
		Functions.Save ();
		Functions.musicOff = false;
		LoadTitle ();
		
		Assert.Null (GameObject.Find ("ButtonPlay"));
		Assert.NotNull (GameObject.Find ("ButtonLoad"));
		Assert.True (Functions.musicOff);
	}
	
	[Fact]
	public void NewGameGoesThroughTheAdsToSetup ()
	{
		Run ("click ButtonPlay", "wait 1");
		
		// The \s+ spans the line break between the two printed scene lines.
		Assert.Matches ("scene: Ads\\s+scene: Setup", output.ToString ());
		Assert.NotNull (GameObject.Find ("ButtonContract"));
	}
	
	[Fact]
	public void NameIsTypedErasedStoredAndSaved ()
	{
		Run ("click ButtonPlay", "wait 1");
		Assert.Equal (300, PlayerStats.funds);
		
		// Trace: "BOBX" is typed, Backspace drops the X, and Return ends the editing. The Z typed
		// afterwards changes nothing.
		Run ("click Name", "type BOBX", "key Backspace", "key Return", "type Z");
		
		Assert.Equal ("BOB", Text ("Name"));
		Assert.Equal ("BOB", PlayerStats.characterName);
		Assert.Equal ("BOB", PlayerPrefs.GetString ("Name"));
	}
	
	[Fact]
	public void NameStopsAtSevenCharacters ()
	{
		// Ten letters are typed, and only the first seven are kept.
		Run ("click ButtonPlay", "wait 1", "click Name", "key Backspace", "type ABCDEFGHIJ");
		
		Assert.Equal ("ABCDEFG", Text ("Name"));
		Assert.Equal ("ABCDEFG", PlayerStats.characterName);
	}
	
	[Fact]
	public void StatPointsMoveBetweenThePoolAndAStat ()
	{
		// Trace: two cardio points move the pool from 10 to 8 and cardio from 1 to 3. Speed's +
		// and - cancel out and leave the pool at 8.
		Run ("click ButtonPlay", "wait 1", "click 01Cardio/+", "click 01Cardio/+", "click 04Speed/+", "click 04Speed/-");
		
		Assert.Equal (8, Bar ("00Available"));
		Assert.Equal (3, PlayerStats.cardio);
		Assert.Equal (1, PlayerStats.speed);
		Assert.Equal (3, PlayerPrefs.GetInt ("Cardio"));
	}
	
	[Fact]
	public void StatPointsRefusedAtEachLimitChangeNothing ()
	{
		// Trace: the first refusal is skill below 1. Nine cardio points take cardio to 10 and the
		// pool to 1, so the tenth is the second refusal. Energy then takes the last point, and
		// speed with an empty pool is the third refusal.
		Run ("click ButtonPlay", "wait 1", "click 03Skill/-");
		for (int point = 0; point < 10; point++)
			Run ("click 01Cardio/+");
		Run ("click 02Energy/+", "click 04Speed/+");
		
		Assert.Equal (new[] { 0, 10, 2, 1, 1 }, new[] { Bar ("00Available"), Bar ("01Cardio"), Bar ("02Energy"), Bar ("03Skill"), Bar ("04Speed") });
		Assert.Equal (3, Count ("sound: no"));
	}
	
	[Fact]
	public void LooksStepWithinTheirFourOptions ()
	{
		// Trace: hair goes from 0 to 2. Skin is refused below 0, then goes from 0 to 3, and its
		// fourth step is refused.
		Run ("click ButtonPlay", "wait 1", "click 01Hair/>", "click 01Hair/>", "click 02Skin/<");
		for (int step = 0; step < 4; step++)
			Run ("click 02Skin/>");
		
		Customize preview = GameObject.Find ("Preview").GetComponent<Customize> ();
		Assert.Same (preview.hair[2], preview.myHair.sharedMesh);
		Assert.Same (preview.skin[3], preview.mySkin.sharedMesh);
		Assert.Equal (X ("01Hair/03"), X ("01Hair/Indicator"));
		Assert.Equal ((2, 3), (PlayerPrefs.GetInt ("Hair"), PlayerPrefs.GetInt ("Skin")));
		Assert.Equal (2, Count ("sound: no"));
	}
	
	[Fact]
	public void ContractShowsOpponentsAndATapPicksOne ()
	{
		Run ("click ButtonPlay", "wait 1", "click ButtonContract", "wait 1");
		Assert.True (PlayerPrefs.HasKey ("Name"));
		Assert.Null (GameObject.Find ("ButtonGym"));
		// Each opponent's name is two words.
		Assert.Matches ("^\\w+ \\w+$", Text ("Opponents/Opponent2"));
		
		Run ("click Opponents/Opponent2");
		
		Assert.NotNull (GameObject.Find ("ButtonGym"));
		Assert.Equal (GameObject.Find ("Opponents/Opponent2").transform.position.y, GameObject.Find ("Opponents/Select").transform.position.y);
		Assert.Equal (Text ("Opponents/Opponent2"), Opponent.characterName);
		Assert.Equal ("W" + Opponent.win + " | L" + Opponent.lose, Text ("Opponents/Opponent2/Record"));
		Assert.Equal ("$" + PlayerStats.prizeMoney, Text ("Opponents/Opponent2/Prize"));
		// The days until the fight fall in the range 3 to 9.
		Assert.InRange (PlayerStats.timeUntilFight, 3, 9);
	}
	
	[Fact]
	public void GymDaysTrainAndRest ()
	{
		ToGym ();
		int days = PlayerStats.timeUntilFight;
		Assert.Equal ("DAYS LEFT\n" + days, Text ("DayText"));
		
		// Each tap uses one day, so DayText drops by two.
		Run ("click ButtonGymRest", "click ButtonGymStrength");
		
		Assert.Equal ("ROCKY\n\n1\n5\n1\n6\n9\nW0 | L0\n$200", Text ("PlayerStats"));
		Assert.Equal ("DAYS LEFT\n" + (days - 2), Text ("DayText"));
	}
	
	[Fact]
	public void RefusedGymDaysChangeNothing ()
	{
		ToGym ();
		// Only the strength day after these three is refused here, and it changes no stat, fund or
		// day.
		Run ("click ButtonGymCardio", "click ButtonGymSkill", "click ButtonGymSpeed");
		(int, int, int) trained = (PlayerStats.strength, PlayerStats.funds, PlayerStats.timeUntilFight);
		Run ("click ButtonGymStrength");
		Assert.Equal (trained, (PlayerStats.strength, PlayerStats.funds, PlayerStats.timeUntilFight));
		
		while (PlayerStats.timeUntilFight > 0)
			Run ("click ButtonGymRest");
		int energy = PlayerStats.energy;
		// Resting with no days left is refused and gives back no energy. Together with the refused
		// strength day, that makes the two "no" sounds.
		Run ("click ButtonGymRest");
		
		Assert.Equal ((energy, 0), (PlayerStats.energy, PlayerStats.timeUntilFight));
		Assert.Equal (2, Count ("sound: no"));
	}
	
	[Fact]
	public void PosterShowsBothFightersAndLeadsToTheFight ()
	{
		ToGym ();
		Run ("click ButtonPoster", "wait 1");
		
		Assert.Equal ("ROCKY\nW0 | L0\n\n\n\n" + Opponent.characterName.ToUpper () + "\nW" + Opponent.win + " | L" + Opponent.lose, Text ("Poster"));
		
		Run ("click ButtonFight", "wait 1");
		
		Assert.Matches ("scene: Ads\\s+scene: Fight", output.ToString ());
	}
	
	[Fact]
	public void FightPlaysTheIntroWalksInAndAWinPaysThePrize ()
	{
		// The intro lines change at 0, 3, 5 and 7 s and are gone by 10 s. Fighting starts 1.5 s
		// after that.
		ToFight (1, 1);
		Assert.Equal (2, Opponent.energy);
		Assert.Equal ("Welcome to tonight's big event!", Text ("Intro"));
		Run ("wait 3");
		Assert.Equal ("In the blue corner is ROCKY", Text ("Intro"));
		// During the blue-corner line the camera stands at CamPosition1.
		Assert.Equal (X ("CamPosition1"), X ("Main Camera"));
		Run ("wait 2");
		Assert.Equal ("In the red corner is " + Opponent.characterName, Text ("Intro"));
		Run ("wait 2");
		Assert.Equal ("Let's get ready to rumble!", Text ("Intro"));
		Run ("wait 3");
		Assert.Null (GameObject.Find ("Intro"));
		Assert.NotNull (GameObject.Find ("GameLogic/UI/ButtonFightLeft"));
		Run ("wait 1.5");
		Assert.True (GameLogic.fighting);
		Assert.InRange (X ("Opponent") - X ("Player"), 1.1f, 1.2f);
		Customize player = GameObject.Find ("Player").GetComponent<Customize> ();
		Customize opponent = GameObject.Find ("Opponent").GetComponent<Customize> ();
		Assert.Same (player.skin[PlayerStats.skin], player.mySkin.sharedMesh);
		Assert.Same (opponent.hair[Opponent.hair], opponent.myHair.sharedMesh);
		int prize = PlayerStats.prizeMoney;
		
		HashSet<string> counts = FightToEnd (true);
		
		// The first argument is the superset, so the counter must have shown 1, 5 and 9 at some
		// sampled step.
		Assert.Subset (counts, new HashSet<string> { "1", "5", "9" });
		Assert.Equal ((1, 0, 300 + prize), (PlayerStats.win, PlayerStats.lose, PlayerStats.funds));
		Assert.Equal ("The winner is ROCKY", Text ("Intro"));
	}
	
	[Fact]
	public void PunchesDuringTheIntroAreRefused ()
	{
		ToFight (1, 1);
		// During the intro the punch button is not active, so its tap prints "cannot tap" once,
		// and neither key lands a hit.
		Run ("key a", "key right", "click GameLogic/UI/ButtonFightLeft", "wait 10");
		
		Assert.Equal (0, Count ("sound: hit"));
		Assert.Equal (1, Count ("cannot tap"));
	}
	
	[Fact]
	public void ALossPaysNoPrizeAndEndsThePunching ()
	{
		ToFight (10, 10);
		FightToEnd (false);
		int hits = Count ("sound: hit");
		// Once the fight has ended, a punch key plays no further hit.
		Run ("key a", "wait 2");
		
		Assert.Equal ((0, 1, 300), (PlayerStats.win, PlayerStats.lose, PlayerStats.funds));
		Assert.Equal ("The winner is " + Opponent.characterName, Text ("Intro"));
		Assert.Equal (hits, Count ("sound: hit"));
	}
	
	[Fact]
	public void ResultPrintsTheNewspaperAndReturnsToTheTitle ()
	{
		ToFight (1, 1);
		FightToEnd (true);
		Run ("click GameLogic/ButtonResult", "wait 1");
		
		Assert.StartsWith ("THE TIMES\n\nROCKY\nputs down\n" + Opponent.characterName.ToUpper () + "\n\n", Text ("Results"));
		
		Run ("click ButtonTitle", "wait 1");
		
		Assert.NotNull (GameObject.Find ("ButtonLoad"));
	}
	
	[Fact]
	public void ContinueAfterARestartLoadsTheSavedFighter ()
	{
		// The first process saves ROCKY. The second one starts from that save, so the title offers
		// loading instead of a new game.
		Play ("click ButtonPlay", "wait 1", "click Name", "type ROCKY", "key Return", "click ButtonContract", "wait 1");
		string printed = Play ("show", "click ButtonLoad", "wait 1", "click Opponents/Opponent1", "click ButtonGym", "wait 1", "show");
		
		Assert.DoesNotContain ("[ButtonPlay]", printed);
		Assert.Matches ("scene: Ads\\s+scene: Contract", printed);
		// Show prints the text's line breaks as " / ".
		Assert.Contains ("PlayerStats: ROCKY / ", printed);
	}
	
	[Fact]
	public void AudioTogglesFlipTheirFlagsAndAreSavedOnPause ()
	{
		Run ("wait 1");
		AudioSource music = GameObject.Find ("Music").GetComponent<AudioSource> ();
		Assert.Equal (1f, music.volume);
		
		// After the sound-effect toggle, neither it nor the next button prints a click. Only the
		// first toggle's click appears.
		Run ("click ButtonToggleMusic", "click ButtonToggleSoundFX", "click ButtonBelvotro");
		
		Assert.Equal (0f, music.volume);
		Assert.Null (GameObject.Find ("ButtonToggleMusic/IconOn"));
		Assert.NotNull (GameObject.Find ("ButtonToggleSoundFX/IconOff"));
		Assert.Equal (1, Count ("sound: click"));
		
		// Pausing saves the flags. Both are then cleared in memory, so the true values after the
		// reload come from the file.
		Run ("pause");
		Functions.musicOff = Functions.soundFXOff = false;
		LoadTitle ();
		
		Assert.True (Functions.musicOff && Functions.soundFXOff);
	}
	
	[Fact]
	public void LinksOpenTheAppThenTheWebPageUnlessTheAppTookOver ()
	{
		// Of the two social buttons, the one left alone for 1.1 s opens its app link and then its
		// web page. The one paused before 1.1 s opens only its app link.
		Run ("click ButtonBelvotro", "click ButtonOpenTwitter", "wait 1.1", "click ButtonOpenFacebook", "pause", "wait 1.1");
		
		Assert.Contains ("open: https://play.google.com/store/apps/developer?id=Belvotro&hl=en", output.ToString ());
		Assert.Matches ("(?s)open: twitter:.*open: https://twitter.com/ExampleDev", output.ToString ());
		Assert.Contains ("open: fb://page/", output.ToString ());
		Assert.DoesNotContain ("facebook.com", output.ToString ());
	}
	
	[Fact]
	public void ScenesFadeInAndOutWithTheMusic ()
	{
		AudioSource music = GameObject.Find ("Music").GetComponent<AudioSource> ();
		// Right after the load the screen is fully faded (250) and the music is silent. After 0.6
		// s the 0.5 s fade-in has ended.
		Assert.Equal ((250f, 0f), (Functions.fadeAlpha, music.volume));
		Run ("wait 0.6");
		Assert.Equal ((0f, 1f), (Functions.fadeAlpha, music.volume));
		
		Run ("click ButtonPlay", "wait 0.2");
		
		// 0.2 s into the fade-out, the alpha is partway and the Ads scene has not loaded yet.
		Assert.InRange (Functions.fadeAlpha, 50f, 249f);
		Assert.Equal (0, Count ("scene: Ads"));
		Run ("wait 0.4");
		Assert.Equal (1, Count ("scene: Setup"));
		// Setup is already loaded 0.6 s after the click, and its fade-in has only just begun.
		Assert.InRange (Functions.fadeAlpha, 150f, 249f);
	}
}
