/*
 * Runs the game's scripts through the stub engine and checks what they print, store or change. All
 * engine state is static, so the constructor starts every test from an empty scene with time,
 * network flags, keys, counters and the server URL reset, and the tests run one at a time. The
 * helpers build a GameManager with a player, or add a ScoreManager with its sound and network
 * parts, and send Start by hand. Console output is captured per test and matched against the lines
 * the stub logs for labels, buttons, sounds and RPCs, and online saving is checked against a local
 * VariableServer on a free port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job, through the game's own scripts joined as the example joins them.
public class JobTests
{
	/// <summary>
	/// Receives everything written to the console during this test.
	/// </summary>
	StringWriter console = new StringWriter ();

	// A new scene: the engine's state is static.
	public JobTests ()
	{
		// Destroy marks each object dead at once; the next FindObjectsOfType drops them from the
		// list.
		foreach (Object o in Object.FindObjectsOfType (typeof (Object)))
			Object.Destroy (o);
		Time.time = 0;
		Network.isServer = Network.isClient = false;
		Network.connections = new NetworkPlayer[0];
		Input.keysDown.Clear ();
		foreach (string key in new[] { "zombiekills", "exp", "level" })
			PlayerPrefs.SetInt (key, 0);
		// A free port with nothing listening, so online saves fail unless a test starts Server().
		global.URL_GetSetVariable = "http://localhost:" + FreePort () + "/";
		global.username = "ann";
		// Set after the reset so that only this test's output is captured.
		Console.SetOut (console);
	}

	string Output { get { return console.ToString (); } }

	static int FreePort ()
	{
		// Port 0 lets the system choose an unused port, which is read back and released for the
		// server to take.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop ();
		return port;
	}

	static VariableServer Server ()
	{
		// The listener prefix equals the game's URL, which ends in a slash as HttpListener
		// prefixes must.
		global.URL_GetSetVariable = "http://localhost:" + FreePort () + "/";
		return new VariableServer (global.URL_GetSetVariable);
	}

	static GameObject Child (string name, GameObject parent)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent.transform;
		return g;
	}

	static CharacterSystem Player ()
	{
		GameManager gameManager = new GameObject ("GameManager").AddComponent<GameManager> ();
		// ID 1 and name Ann; sending Start makes the CharacterSystem find this GameManager.
		gameManager.ID = "1";
		gameManager.UserName = "Ann";
		CharacterSystem character = new GameObject ("Player").AddComponent<CharacterSystem> ();
		character.gameObject.SendMessage ("Start");
		return character;
	}

	static ScoreManager Score ()
	{
		// Put on the player's object, with an AudioSource for the level-up sound and a NetworkView
		// for RPCs; Start is sent once both exist.
		ScoreManager score = Player ().gameObject.AddComponent<ScoreManager> ();
		score.gameObject.AddComponent<AudioSource> ();
		score.gameObject.AddComponent<NetworkView> ();
		score.levelup = new AudioClip { name = "levelup" };
		score.gameObject.SendMessage ("Start");
		return score;
	}

	[Fact]
	public void FoodFeedsTheRootCharacterAndIsUsedUp ()
	{
		CharacterSystem character = Player ();
		character.Health = 50;
		// The food sits two levels below the character, so it must reach the root: food and water
		// go from 100 to 110, health from 50 plus 5 to 55, and the item is destroyed.
		GameObject food = Child ("Food", Child ("Hand", character.gameObject));
		food.AddComponent<ApplyFood> ().HealthPlus = 5;
		food.SendMessage ("Start");
		Assert.Equal (new[] { 110, 110, 55 }, new[] { character.Food, character.Water, character.Health });
		Assert.False (food);
	}

	[Fact]
	public void WeaponHandsOverDamageSoundAndFiresWithAMuzzleFlash ()
	{
		CharacterSystem character = Player ();
		ItemWeaponEquipment weapon = Child ("Gun", character.gameObject).AddComponent<ItemWeaponEquipment> ();
		weapon.SoundFire = new AudioClip { name = "bang" };
		weapon.DamageSound = new AudioClip[1];
		weapon.MuzzleFX = new GameObject ("Flash");
		weapon.gameObject.SendMessage ("Start");
		// The character gets the weapon's own array, not a copy.
		Assert.Same (weapon.DamageSound, character.DamageSound);
		weapon.Action ();
		Assert.Contains ("Sound: bang", Output);
		// The flash copy is named from the original plus (Clone) and placed under the gun.
		Transform flash = weapon.transform.FindChild ("Flash(Clone)");
		Assert.True (flash);
		// Moving time to 2 s is expected to pass the flash's delayed destroy.
		Time.time = 2;
		Assert.False (flash);
	}

	[Fact]
	public void ServerSendsTheDayTimeAndTheOthersTakeIt ()
	{
		DayNightCycle dayNight = new GameObject ("DayNight").AddComponent<DayNightCycle> ();
		dayNight.Timer = 0.4f;
		GameObject manager = new GameObject ("SceneManager");
		manager.AddComponent<SceneManager> ();
		manager.AddComponent<NetworkView> ();
		Network.isServer = true;
		// As server, Update sends the current day time to the others.
		manager.SendMessage ("Update");
		Assert.Contains ("RPC dayTimeUpdate (0.4) to Others", Output);
		Network.isServer = false;
		Network.isClient = true;
		// As client, Update sends nothing; the RPC below runs on this object as the server's call
		// would arrive, setting the timer.
		manager.SendMessage ("Update");
		manager.networkView.RPC ("dayTimeUpdate", RPCMode.Others, 0.7f);
		Assert.Equal (0.7f, dayNight.Timer);
	}

	/// <summary>
	/// Offline one bottle appears and the spawner stays; on the server one bottle and the spawner
	/// is gone; on a client no bottle and the spawner is gone.
	/// </summary>
	[Theory]
	[InlineData (false, false, 1, true)]
	[InlineData (true, false, 1, false)]
	[InlineData (false, true, 0, false)]
	public void ItemSpawnsOfflineAndOnTheServerOnly (bool server, bool client, int copies, bool spawnerLeft)
	{
		Network.isServer = server;
		Network.isClient = client;
		ObjectSpawn spawn = new GameObject ("ItemSpawn").AddComponent<ObjectSpawn> ();
		spawn.transform.position = new Vector3 (3, 0, 4);
		spawn.Item = new GameObject ("Bottle");
		spawn.gameObject.SendMessage ("Start");
		// FindObjectsOfType returns Object[], so the copies are filtered by name and then cast.
		GameObject[] made = Object.FindObjectsOfType (typeof (GameObject)).Where (g => g.name == "Bottle(Clone)").Cast<GameObject> ().ToArray ();
		Assert.Equal (copies, made.Length);
		Assert.All (made, g => Assert.Equal ("(3.0, 0.0, 4.0)", g.transform.position.ToString ()));
		Assert.Equal (spawnerLeft, (bool)spawn.gameObject);
	}

	[Fact]
	public void PlayerSpawnsOnTheGroundWithinTheSpawner ()
	{
		// Ground at y 2 and a spawner at (10, 50, 20) scaled 4 on x and z: the player is expected
		// within 8 to 11 on x, 18 to 21 on z and at y 3, one above the ground.
		Collider ground = new GameObject ("Ground").AddComponent<Collider> ();
		ground.transform.position = new Vector3 (0, 2, 0);
		PlayerSpawner spawner = new GameObject ("Spawner").AddComponent<PlayerSpawner> ();
		spawner.transform.position = new Vector3 (10, 50, 20);
		spawner.transform.localScale = new Vector3 (4, 1, 4);
		GameObject prefab = new GameObject ("Player");
		Vector3 p = spawner.Spawn (prefab).transform.position;
		Assert.InRange (p.x, 8, 11);
		Assert.InRange (p.z, 18, 21);
		Assert.Equal (3, p.y);
		Object.Destroy (ground);
		// With the ground destroyed nothing is hit, and the player stays at the spawner's height
		// of 50.
		Assert.Equal (50, spawner.Spawn (prefab).transform.position.y);
	}

	[Fact]
	public void OwnOrOfflinePlayerSeesThroughTheCameraAndOthersSeeTheBody ()
	{
		GameObject player = new GameObject ("Player");
		// Not its own, yet offline it still shows the camera; as a client it shows the body
		// instead, and once it is its own, the camera again.
		player.AddComponent<NetworkView> ().isMine = false;
		PlayerView view = player.AddComponent<PlayerView> ();
		GameObject camera = Child ("FPScamera", player);
		camera.AddComponent<FPSCamera> ();
		GameObject body = Child ("Body", player);
		view.PlayerObjects = new[] { body };
		player.SendMessage ("Awake");
		player.SendMessage ("Update");
		Assert.Equal (new[] { true, false }, new[] { camera.activeSelf, body.activeSelf });
		Network.isClient = true;
		player.SendMessage ("Update");
		Assert.Equal (new[] { false, true }, new[] { camera.activeSelf, body.activeSelf });
		player.networkView.isMine = true;
		player.SendMessage ("Update");
		Assert.Equal (new[] { true, false }, new[] { camera.activeSelf, body.activeSelf });
	}

	[Fact]
	public void ZombieWearsTheSkinOfItsNumber ()
	{
		GameObject zombie = new GameObject ("Zombie");
		zombie.AddComponent<Renderer> ();
		changezombieskin skins = zombie.AddComponent<changezombieskin> ();
		Texture[] textures = new[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" }.Select (n => {
			Texture t = new Texture ();
			typeof (changezombieskin).GetField ("AKskin" + n).SetValue (skins, t);
			return t;
		}).ToArray ();
		// Each Start is expected to print one number from 1 to 8 as output line i, and Update to
		// put the skin of that number into _MainMap; 100 rounds cover the random choice.
		for (int i = 0; i < 100; i++) {
			zombie.SendMessage ("Start");
			zombie.SendMessage ("Update");
			Assert.Same (textures[int.Parse (Output.Split ('\n')[i]) - 1], zombie.GetComponent<Renderer> ().material.GetTexture ("_MainMap"));
		}
	}

	[Fact]
	public void ScoresReachThePlayerAndTabShowsTheConnectedOnes ()
	{
		ScoreManager score = Score ();
		score.AddPlayer ("1");
		// Player 2 is not connected, so its name must not appear on the board.
		score.UpdatePlayer ("2", 0, 0, "Gone", false);
		score.UpdatePlayer ("1", 0, 0, "Ann", true);
		score.AddScore (2, "1");
		score.AddDead (1, "1");
		score.AddScore (5, "2");
		// Player 1 ends with score 2 and one death; the saved counters are expected at 1 kill and
		// 3 exp.
		Assert.Equal (new[] { 2, 1 }, new[] { score.PlayerList[0].Score, score.PlayerList[0].Dead });
		Assert.Equal (new[] { 1, 3 }, new[] { PlayerPrefs.GetInt ("zombiekills"), PlayerPrefs.GetInt ("exp") });
		// Tab stays in keysDown, so the first Update opens the board and OnGUI draws it; the
		// second Update closes it again.
		Input.keysDown.Add (KeyCode.Tab);
		score.gameObject.SendMessage ("Update");
		score.gameObject.SendMessage ("OnGUI");
		Assert.Contains ("Label: LEVEL: 0\nLabel: Experience:  3\n", Output);
		Assert.Contains ("Label: <color=lime>Ann</color>\nLabel: 2\nLabel: 1\n", Output);
		Assert.DoesNotContain ("Gone", Output);
		score.gameObject.SendMessage ("Update");
		Assert.False (score.Toggle);
	}

	[Fact]
	public void ServerMarksWhoIsConnectedAndClientsScoreThroughIt ()
	{
		Network.isServer = true;
		// Only player 5 is in the connection list; after one server Update, IDs 0 and 5 are
		// expected connected and 6 not, and player 6's entry is sent on.
		Network.connections = new[] { new NetworkPlayer (5) };
		ScoreManager score = Score ();
		score.UpdatePlayer ("0", 0, 0, string.Empty, false);
		score.UpdatePlayer ("5", 0, 0, "Bob", false);
		score.UpdatePlayer ("6", 0, 0, "Cid", true);
		score.gameObject.SendMessage ("Update");
		Assert.Contains ("RPC UpdateScoreBoards (6, 0, 0, Cid, True) to Others", Output);
		Assert.Equal ("Ann", score.PlayerList[0].Name);
		Assert.Equal (new[] { true, true, false }, score.PlayerList.Select (p => p.IsConnected));
		Network.isServer = false;
		Network.isClient = true;
		// As client, the kill goes to the server by RPC; it runs on this object too, so player 5's
		// score shows 4.
		score.AddScore (4, "5");
		Assert.Contains ("RPC UpdatePlayerScore (5, 4, 0) to Server", Output);
		Assert.Equal (4, score.PlayerList[1].Score);
		// A client Update sends the local player's info to the server.
		score.gameObject.SendMessage ("Update");
		Assert.Contains ("RPC UpdatePlayerInfo (1, Ann, True) to Server", Output);
	}

	[Fact]
	public void LevelUpKeepsTheNewLevel ()
	{
		VariableServer server = Server ();
		// Exp starts at 3 and one kill makes it 6; the 151 frames are expected to show NEW LEVEL
		// 2, play the level-up sound once, add one exp and save level 2 both locally and online.
		PlayerPrefs.SetInt ("exp", 3);
		ScoreManager score = Score ();
		score.AddPlayer ("1");
		score.AddScore (1, "1");
		Assert.Equal (6, PlayerPrefs.GetInt ("exp"));
		for (int i = 0; i < 151; i++) {
			score.gameObject.SendMessage ("OnGUI");
			score.gameObject.SendMessage ("Update");
		}
		Assert.Contains ("Button: NEW LEVEL: 2", Output);
		// Exactly one output line is the level-up sound.
		Assert.Single (Output.Split ('\n'), "Sound: levelup");
		Assert.Equal (new[] { 7, 2 }, new[] { PlayerPrefs.GetInt ("exp"), PlayerPrefs.GetInt ("level") });
		Assert.Equal ("2", server.Values["ann/level"]);
		Input.keysDown.Add (KeyCode.Tab);
		score.gameObject.SendMessage ("Update");
		score.gameObject.SendMessage ("OnGUI");
		Assert.Contains ("Label: LEVEL: 2", Output);
	}

	[Fact]
	public void KillsAndExpAreSavedOnline ()
	{
		VariableServer server = Server ();
		ScoreManager score = Score ();
		score.AddPlayer ("1");
		score.AddScore (1, "1");
		// The online values must equal the saved prefs, as strings under the key prefix ann/.
		Assert.Equal (PlayerPrefs.GetInt ("zombiekills").ToString (), server.Values["ann/zombiekills"]);
		Assert.Equal (PlayerPrefs.GetInt ("exp").ToString (), server.Values["ann/exp"]);
		// The server's answer text reaches the output, so the game prints it.
		Assert.Contains ("stored ann/exp = 3", Output);
	}

	[Fact]
	public void KillIsKeptWhenTheServerCannotBeReached ()
	{
		ScoreManager score = Score ();
		score.AddPlayer ("1");
		// No server listens at the URL, yet the kill must still count locally and the success text
		// must not be printed.
		score.AddScore (1, "1");
		Assert.Equal (1, PlayerPrefs.GetInt ("zombiekills"));
		Assert.DoesNotContain ("Got ittttt", Output);
	}

	[Fact]
	public void StatsHudShowsTheSavedStats ()
	{
		PlayerPrefs.SetString ("SAVED_username", "ann");
		PlayerPrefs.SetInt ("level", 2);
		PlayerPrefs.SetInt ("zombiekills", 5);
		PlayerPrefs.SetInt ("exp", 9);
		GameObject stats = new GameObject ("Stats");
		stats.AddComponent<drawstats> ();
		stats.SendMessage ("Update");
		stats.SendMessage ("OnGUI");
		// Exactly these four labels in this order, with the saved name and counters.
		Assert.Equal ("Label: ann\nLabel: Level: 2\nLabel: 5 Zombies slayed.\nLabel: Exp: 9\n", Output);
	}

	[Fact]
	public void PlacedObjectOutlivesALevelLoad ()
	{
		ObjectPlacing placing = new GameObject ("ObjectPlacing").AddComponent<ObjectPlacing> ();
		GameObject other = new GameObject ("Other");
		// Awake is expected to keep ObjectPlacing through the level load, while a plain root
		// object is destroyed.
		placing.gameObject.SendMessage ("Awake");
		Application.LoadLevel (1);
		Assert.True (placing);
		Assert.False (other);
	}
}
