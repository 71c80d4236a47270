/*
 * The start: does the engine's part and no more. Registers a builder for each scene that the
 * scripts load, holding only the objects, names and fields that the scripts look up (blank
 * placeholder clips and meshes), loads "Title", then reads one command a line from standard input
 * (see README.md).
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start has to run before Run or Main's loop. It registers every scene builder before the first
/// load is asked for, because Engine.Load calls the builder found under the name and a missing name
/// throws from the dictionary lookup.
/// </summary>
public static class Program
{
	/// <summary>
	/// Printed once at start. It is printed again for an unknown command, and for a wait whose
	/// seconds are missing or do not parse, since that case falls through to default.
	/// </summary>
	private const string Help = "commands: click PATH, key NAME, type TEXT, wait SECONDS, pause, show";
	
	/// <summary>
	/// Shared by every button and adjuster. PlayOneShot prints the clip's name, so the lines
	/// "sound: click" and "sound: no" are what the tests count.
	/// </summary>
	private static readonly AudioClip click = new AudioClip { name = "click" };
	private static readonly AudioClip no = new AudioClip { name = "no" };
	
	public static void Main ()
	{
		// The help line goes out before Start, so it comes before the "scene: Title" line.
		Console.WriteLine (Help);
		Start ();
		string line;
		// ReadLine returns null at the end of standard input, which ends the loop and the program.
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}
	
	public static void Start ()
	{
		// LoadScene only records the name. The Frame after it builds Title at the end of that
		// frame and wakes its scripts, so the title exists before the first command is read.
		AddScenes ();
		SceneManager.LoadScene ("Title");
		Engine.Frame ();
	}
	
	public static void Run (string line)
	{
		// The split uses only the first space. For example "type BIG JOE" gives the argument "BIG
		// JOE", while an empty line gives the single word "" and is ignored below.
		string[] words = line.Trim ().Split (' ', 2);
		string argument = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
		case "click":
			// Tap runs a frame even when it refuses. It refuses when no active object has that
			// path or when the object has no enabled Collider.
			if (!Engine.Tap (argument))
				Console.WriteLine ("cannot tap: " + argument);
			break;
		case "key":
			Engine.Key (argument);
			break;
		case "type":
			Engine.Type (argument);
			break;
		// The invariant culture makes "0.1" parse the same on every machine locale.
		case "wait" when float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
			Engine.Wait (seconds);
			break;
		case "pause":
			Engine.Pause ();
			break;
		case "show":
			foreach (string shown in Engine.Show ())
				Console.WriteLine (shown);
			break;
		// A blank line runs no frame, so game time does not move.
		case "":
			break;
		default:
			Console.WriteLine (Help);
			break;
		}
	}
	
	/// <summary>
	/// Every scene fades in and has its music.
	/// </summary>
	private static void AddScene (string name, Action build)
	{
		// Fade and Music are made before the scene's own objects. Wake walks Engine.objects in
		// creation order, so their Awake and Start run before those of the scene's scripts.
		Engine.AddScene (name, () =>
		{
			Make ("Fade").AddComponent<Fade> ();
			GameObject music = Make ("Music");
			music.AddComponent<AudioSource> ();
			// With the top volume at 1, the music reaches volume 1 once the fade-in is over, which
			// is the value the fade tests expect.
			music.AddComponent<AudioVolume> ().maxVolume = 1f;
			build ();
		});
	}
	
	private static void AddScenes ()
	{
		AddScene ("Title", () =>
		{
			// TitleLogic holds both buttons. The tests expect only one of them to stay active:
			// ButtonLoad when a save exists, and ButtonPlay otherwise.
			TitleLogic title = Make ("TitleLogic").AddComponent<TitleLogic> ();
			title.newGame = MakeButton ("ButtonPlay").gameObject;
			title.loadGame = MakeButton ("ButtonLoad").gameObject;
			foreach (string toggle in new[] { "ButtonToggleMusic", "ButtonToggleSoundFX" })
			{
				// Blank icons: a TextMesh with no text, so that show tells which one is on.
				Transform button = MakeButton (toggle).transform;
				MakeText ("IconOn", button);
				MakeText ("IconOff", button);
			}
			MakeButton ("ButtonBelvotro");
			MakeButton ("ButtonOpenFacebook");
			MakeButton ("ButtonOpenTwitter");
		});
		
		// The Ads scene holds only the shared Fade and Music objects and the Ads script, which
		// goes straight on behind a fade.
		AddScene ("Ads", () => Make ("Ads").AddComponent<Ads> ());
		
		AddScene ("Setup", () =>
		{
			// The name text starts as "PLAYER1". Its Collider is what lets "click Name" reach
			// EditName's OnMouseDown, and characterName is this same TextMesh.
			TextMesh name = MakeText ("Name");
			name.text = "PLAYER1";
			name.gameObject.AddComponent<Collider> ();
			EditName editName = name.gameObject.AddComponent<EditName> ();
			editName.characterName = name;
			editName.sound = click;
			
			// The pool starts with 10 points in the range 0 to 10, while each stat row below
			// starts at 1 in the range 1 to 10. Two cardio points, for example, leave the pool at
			// 8 and cardio at 3.
			MakeBar (Make ("00Available").transform, 10, 0, 10);
			foreach (string stat in new[] { "01Cardio", "02Energy", "03Skill", "04Speed", "05Strength" })
			{
				Transform row = Make (stat).transform;
				MakeBar (row, 1, 1, 10);
				foreach (string sign in new[] { "+", "-" })
				{
					// Each row gets a "+" and a "-" child with a Collider, tapped by paths such as
					// "01Cardio/+".
					AdjustStat adjust = MakeTappable (sign, row).AddComponent<AdjustStat> ();
					adjust.clickSound = click;
					adjust.noSound = no;
				}
			}
			
			// One preview is shared by all four arrow adjusters, so hair and skin changes both
			// land on it.
			Customize preview = MakeFighter ("Preview", true);
			foreach (string item in new[] { "01Hair", "02Skin" })
			{
				Transform row = Make (item).transform;
				// The hair row sits at y 1 and the skin row at y 0. Slots "01" to "04" lie at x 1
				// to 4 on their row, so option 2 lines the Indicator up with slot "03" at x 3.
				row.position = new Vector3 (0f, item == "01Hair" ? 1f : 0f, 0f);
				Make ("Indicator", row).AddComponent<Indicator> ();
				for (int slot = 1; slot <= 4; slot++)
					Make ("0" + slot, row).transform.position = row.position + new Vector3 (slot, 0f, 0f);
				foreach (string arrow in new[] { "<", ">" })
				{
					AdjustItem adjust = MakeTappable (arrow, row).AddComponent<AdjustItem> ();
					adjust.clickSound = click;
					adjust.noSound = no;
					adjust.customize = preview;
				}
			}
			
			MakeButton ("ButtonContract");
		});
		
		AddScene ("Contract", () =>
		{
			// The gym button starts inactive, and GameObject.Find skips inactive objects, so it
			// cannot be tapped until an OpponentStats holding it turns it on.
			GameObject gym = MakeButton ("ButtonGym").gameObject;
			gym.SetActive (false);
			Transform list = Make ("Opponents").transform;
			// Select marks the picked row, and the tests expect its y to match that row's y.
			Make ("Select", list);
			for (int row = 1; row <= 3; row++)
			{
				TextMesh opponent = MakeText ("Opponent" + row, list);
				// The rows go downward: y is -0.3, -0.6 and -0.9 for rows 1 to 3.
				opponent.transform.position = new Vector3 (0f, -0.3f * row, 1.5f);
				opponent.gameObject.AddComponent<Collider> ();
				opponent.gameObject.AddComponent<OpponentStats> ().button = gym;
				// Record and Prize are found by path, for example "Opponents/Opponent2/Record".
				MakeText ("Record", opponent.transform);
				MakeText ("Prize", opponent.transform);
			}
		});
		
		AddScene ("Gym", () =>
		{
			MakeText ("DayText");
			MakeText ("PlayerStats").gameObject.AddComponent<PlayerStats> ();
			foreach (string button in new[] { "ButtonGymCardio", "ButtonGymSkill", "ButtonGymSpeed", "ButtonGymStrength", "ButtonGymRest", "ButtonPoster" })
				MakeButton (button);
		});
		
		AddScene ("Poster", () =>
		{
			MakeText ("Poster").gameObject.AddComponent<Poster> ();
			MakeButton ("ButtonFight");
		});
		
		AddScene ("Fight", () =>
		{
			// This is the only scene with a Camera. Camera.main returns the first active one and
			// returns null in every other scene, which matters to Functions.ShakeCamera.
			Make ("Main Camera").AddComponent<Camera> ();
			MakeText ("Counter").gameObject.AddComponent<Counter> ().outline = new TextMesh[0];
			
			// The particles object is shared by both boxers and starts inactive.
			GameObject particles = Make ("Particles");
			particles.SetActive (false);
			AudioClip hit = new AudioClip { name = "hit" };
			Customize player = MakeFighter ("Player", true);
			// The fighters start 4 apart, at x -2 and 2. The walk-in tests expect a gap of 1.1 to
			// 1.2 once fighting starts.
			player.transform.position = new Vector3 (-2f, 0f, 0f);
			PlayerBoxer playerBoxer = player.gameObject.AddComponent<PlayerBoxer> ();
			playerBoxer.particles = particles;
			playerBoxer.hitSound = hit;
			Customize opponent = MakeFighter ("Opponent", false);
			opponent.transform.position = new Vector3 (2f, 0f, 0f);
			Opponent opponentBoxer = opponent.gameObject.AddComponent<Opponent> ();
			opponentBoxer.particles = particles;
			opponentBoxer.hitSound = hit;
			foreach (Customize fighter in new[] { player, opponent })
				Make ("Boxer", fighter.transform).AddComponent<Animation> ();
			
			Intro intro = MakeText ("Intro").gameObject.AddComponent<Intro> ();
			intro.outline = new TextMesh[0];
			GameLogic logic = Make ("GameLogic").AddComponent<GameLogic> ();
			logic.text = intro;
			// The camera targets come in a fixed order: announcer, player, opponent.
			logic.camTarget = new[] { Make ("Announcer").transform, player.transform, opponent.transform };
			logic.camPosition = new Transform[4];
			for (int cam = 0; cam < 4; cam++)
			{
				logic.camPosition[cam] = Make ("CamPosition" + cam).transform;
				// The positions work out to (0, 1.5, -4), (-3, 1.5, -4), (3, 1.5, -4) and (0, 1.5,
				// -6) for cameras 0 to 3.
				logic.camPosition[cam].position = new Vector3 (cam == 1 ? -3f : cam == 2 ? 3f : 0f, 1.5f, cam == 3 ? -6f : -4f);
			}
			logic.gameOverSound = new AudioClip { name = "bell" };
			logic.winSound = new AudioClip { name = "win" };
			logic.loseSound = new AudioClip { name = "lose" };
			// The punch buttons sit under GameLogic/UI, and the result button is an inactive child
			// of GameLogic. Because of this, "GameLogic/ButtonResult" finds nothing until the
			// fight has ended.
			Transform ui = Make ("UI", logic.transform).transform;
			MakeButton ("ButtonFightLeft", ui);
			MakeButton ("ButtonFightRight", ui);
			MakeButton ("ButtonResult", logic.transform).gameObject.SetActive (false);
		});
		
		AddScene ("Result", () =>
		{
			MakeText ("Results").gameObject.AddComponent<Results> ();
			MakeButton ("ButtonTitle");
		});
	}
	
	/// <summary>
	/// Each new GameObject adds itself to Engine.objects, and a null parent makes it a root object.
	/// </summary>
	private static GameObject Make (string name, Transform parent = null)
	{
		GameObject obj = new GameObject (name);
		obj.transform.parent = parent;
		return obj;
	}
	
	/// <summary>
	/// The Collider is what both Tap and Show look for when they decide whether an object can be
	/// tapped.
	/// </summary>
	private static GameObject MakeTappable (string name, Transform parent = null)
	{
		GameObject obj = Make (name, parent);
		obj.AddComponent<Collider> ();
		return obj;
	}
	
	private static TextMesh MakeText (string name, Transform parent = null)
	{
		return Make (name, parent).AddComponent<TextMesh> ();
	}
	
	private static Button MakeButton (string name, Transform parent = null)
	{
		Button button = MakeTappable (name, parent).AddComponent<Button> ();
		button.clickSound = click;
		button.noSound = no;
		return button;
	}
	
	/// <summary>
	/// The bar ends up at ROW/BarStat/StatBar, which is the path that the tests' Bar helper reads.
	/// </summary>
	private static void MakeBar (Transform row, int value, int minValue, int maxValue)
	{
		StatBar bar = Make ("StatBar", Make ("BarStat", row).transform).AddComponent<StatBar> ();
		bar.value = value;
		bar.minValue = minValue;
		bar.maxValue = maxValue;
	}
	
	/// <summary>
	/// A fighter with four blank hair and four blank skin meshes.
	/// </summary>
	private static Customize MakeFighter (string name, bool isPlayer)
	{
		GameObject fighter = Make (name);
		Customize looks = fighter.AddComponent<Customize> ();
		looks.isPlayer = isPlayer;
		looks.hair = new Mesh[4];
		looks.skin = new Mesh[4];
		for (int option = 0; option < 4; option++)
		{
			looks.hair[option] = new Mesh { name = "Hair" + option };
			looks.skin[option] = new Mesh { name = "Skin" + option };
		}
		// Both mesh holders sit on the fighter itself, and their sharedMesh stays null until
		// Customize sets one.
		looks.myHair = fighter.AddComponent<MeshFilter> ();
		looks.mySkin = fighter.AddComponent<SkinnedMeshRenderer> ();
		return looks;
	}
}
