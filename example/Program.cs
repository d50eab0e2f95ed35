// The start: does the engine's part for the game's scripts. It builds in code the scene that the
// editor would hold, runs frames through the engine stand-in and makes the calls that the game's
// other scripts would make. The stand-in prints what the scripts draw, play and send.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

class Program
{
	/// <summary>
	/// Makes a named object under the parent; setting transform.parent also adds it to the parent's
	/// child list, which FindChild and the prefab copy walk.
	/// </summary>
	static GameObject Child (string name, GameObject parent)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Calls each method on every object before moving to the next method, so all objects get Awake
	/// before any gets Start; a null or destroyed object is skipped.
	/// </summary>
	static void Send (string[] methods, params GameObject[] objects)
	{
		foreach (string method in methods)
			foreach (GameObject g in objects)
				if (g)
					g.SendMessage (method);
	}

	/// <summary>
	/// Message orders: a scene start is Awake then Start, a frame is Update then OnGUI.
	/// </summary>
	static string[] begin = { "Awake", "Start" }, frame = { "Update", "OnGUI" };

	static void Main ()
	{
		// The name goes both into the saved prefs, which the stats HUD prints, and into
		// global.username, under which the online values are keyed.
		PlayerPrefs.SetString ("SAVED_username", global.username = "Survivor");
		GameManager gameManager = new GameObject ("GameManager").AddComponent<GameManager> ();
		gameManager.ID = "0";
		gameManager.UserName = "Survivor";
		// One skin only, so GetSkin works for index 0 and throws for any other.
		new GameObject ("StyleManager").AddComponent<StyleManager> ().Skins = new[] { new GUISkin () };
		GameObject score = new GameObject ("ScoreManager"), days = new GameObject ("SceneManager"), zombie = new GameObject ("Zombie"), stats = new GameObject ("Stats");
		ScoreManager scores = score.AddComponent<ScoreManager> ();
		score.AddComponent<AudioSource> ();
		// Scripts reach their NetworkView through the networkView property, which is null without
		// this component.
		score.AddComponent<NetworkView> ();
		scores.levelup = new AudioClip { name = "levelup" };
		days.AddComponent<SceneManager> ();
		days.AddComponent<NetworkView> ();
		DayNightCycle dayNight = days.AddComponent<DayNightCycle> ();
		// The starting day time, printed again after the server frame below.
		dayNight.Timer = 0.25f;
		// A collider at the default height 0 is the ground the spawned player is placed on, one
		// unit above it as the spawner test shows.
		new GameObject ("Ground").AddComponent<Collider> ();
		PlayerSpawner spawner = new GameObject ("PlayerSpawner").AddComponent<PlayerSpawner> ();
		spawner.transform.position = new Vector3 (0, 20, 0);
		spawner.transform.localScale = new Vector3 (10, 1, 10);
		ObjectSpawn itemSpawn = new GameObject ("ItemSpawn").AddComponent<ObjectSpawn> ();
		itemSpawn.transform.position = new Vector3 (3, 0, 4);
		itemSpawn.Item = new GameObject ("Water bottle");
		zombie.AddComponent<Renderer> ();
		changezombieskin skins = zombie.AddComponent<changezombieskin> ();
		// Fills the eight public skin fields by reflection; a name that matches no field makes
		// GetField return null and SetValue throw.
		foreach (string n in new[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" })
			typeof (changezombieskin).GetField ("AKskin" + n).SetValue (skins, new Texture { name = "zombie skin " + n });
		stats.AddComponent<drawstats> ();
		ObjectPlacing placing = new GameObject ("ObjectPlacing").AddComponent<ObjectPlacing> ();

		// The player prefab: a camera, a body that the others see and a weapon in hand.
		GameObject playerPrefab = new GameObject ("Player");
		playerPrefab.AddComponent<CharacterSystem> ();
		playerPrefab.AddComponent<NetworkView> ();
		Child ("FPScamera", playerPrefab).AddComponent<FPSCamera> ();
		// The body is what other players see; PlayerView hides it in the player's own view, as the
		// view test checks.
		playerPrefab.AddComponent<PlayerView> ().PlayerObjects = new[] { Child ("Body", playerPrefab) };
		ItemWeaponEquipment weapon = Child ("Rifle", playerPrefab).AddComponent<ItemWeaponEquipment> ();
		weapon.SoundFire = new AudioClip { name = "rifle fire" };
		// The weapon hands this very array, not a copy, to the CharacterSystem on Start.
		weapon.DamageSound = new[] { new AudioClip { name = "hurt" } };
		weapon.MuzzleFX = new GameObject ("MuzzleFlash");

		Console.WriteLine ("-- Scene start: the zombie's skin number, the item spawn");
		// Each scene object gets Awake and Start here; the player is not in the scene yet and gets
		// them after it spawns.
		Send (begin, gameManager.gameObject, score, days, spawner.gameObject, itemSpawn.gameObject, zombie, stats, placing.gameObject);
		// The item spawner's copy is found by its name, which Instantiate makes from the
		// original's name plus (Clone).
		foreach (GameObject g in Object.FindObjectsOfType (typeof (GameObject)))
			if (g.name == "Water bottle(Clone)")
				Console.WriteLine (g.name + " at " + g.transform.position);
		// Spawn copies the prefab with its children, so the camera, body and rifle are looked up
		// on the copy, whose references to prefab parts now point at the copies.
		GameObject player = spawner.Spawn (playerPrefab);
		Transform camera = player.transform.FindChild ("FPScamera"), body = player.transform.FindChild ("Body"), rifle = player.transform.FindChild ("Rifle");
		// SendMessage reaches only the components of one object, so each child gets the messages
		// on its own.
		Send (begin, player, camera.gameObject, body.gameObject, rifle.gameObject);
		Console.WriteLine (player.name + " at " + player.transform.position);

		Console.WriteLine ("-- A frame: the stats HUD, the zombie, the player's view");
		// The stats draw the HUD, the zombie picks a skin, and the player's Update sets which of
		// camera and body are active.
		Send (frame, stats, zombie, player);
		Console.WriteLine ("Zombie skin: " + zombie.GetComponent<Renderer> ().material.GetTexture ("_MainMap").name);
		// Offline the player counts as its own, so the camera is on and the body hidden.
		Console.WriteLine ("Camera on " + camera.gameObject.activeSelf + ", body shown " + body.gameObject.activeSelf);

		Console.WriteLine ("-- Weapon");
		CharacterSystem character = player.GetComponent<CharacterSystem> ();
		Console.WriteLine ("Damage sound handed to the character: " + character.DamageSound[0].name);
		// Firing plays the fire sound and puts a muzzle flash copy under the rifle, which the next
		// line finds by name.
		rifle.GetComponent<ItemWeaponEquipment> ().Action ();
		Transform flash = rifle.FindChild ("MuzzleFlash(Clone)");
		Console.WriteLine ("Muzzle flash at the weapon " + (bool)flash);
		// Time moves only when set; at 2 s the flash, destroyed with a delay, is expected gone.
		Time.time = 2;
		Console.WriteLine ("Muzzle flash 2 s later " + (bool)flash);

		Console.WriteLine ("-- Food after a bite");
		// Health goes from 100 to 70 before eating.
		character.ApplyDamage (30, Vector3.zero, "zombie");
		GameObject food = Child ("Canned beans", player);
		// On Start the food feeds the root character, food and water each up by 10 to 110 as the
		// food test shows, then destroys itself, so item left prints False.
		food.AddComponent<ApplyFood> ();
		Send (begin, food);
		Console.WriteLine ("Food " + character.Food + ", water " + character.Water + ", health " + character.Health + ", item left " + (bool)food);

		Console.WriteLine ("-- Kills, each saved online, and the level-up (150 frames, their GUI not drawn)");
		// The local player is added under the GameManager ID, then a connected player 1 named
		// Rider; both kills go to the local player.
		scores.AddPlayer (gameManager.ID);
		scores.UpdatePlayer ("1", 0, 0, "Rider", true);
		scores.AddScore (1, gameManager.ID);
		scores.AddScore (1, gameManager.ID);
		Send (frame, score);
		Send (frame, score);
		// Update only, so whatever OnGUI would draw in these frames is not printed.
		for (int i = 0; i < 150; i++)
			score.SendMessage ("Update");
		scores.AddDead (1, "1");

		Console.WriteLine ("-- As the server, with player 1 connected: day time and board sync");
		// As server with one connection, the SceneManager sends the day time to the others and the
		// board is synced; the flags are reset right after the frame.
		Network.isServer = true;
		Network.connections = new[] { new NetworkPlayer (1) };
		Send (frame, days, score);
		Network.isServer = false;
		Console.WriteLine ("Day time " + dayNight.Timer);

		Console.WriteLine ("-- Tab: the board, then the stats HUD");
		// Tab counts as pressed only while it is in keysDown; clearing it keeps later frames from
		// seeing it.
		Input.keysDown.Add (KeyCode.Tab);
		Send (frame, score, stats);
		Input.keysDown.Clear ();

		Console.WriteLine ("-- Level load");
		// Every root object not marked by DontDestroyOnLoad is destroyed; ObjectPlacing is
		// expected to survive, as the level-load test checks.
		Application.LoadLevel (1);
		Console.WriteLine ("ObjectPlacing kept " + (bool)placing + ", ScoreManager kept " + (bool)scores);
	}
}
