using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the scoreboard list and a local kills, exp and level tally in PlayerPrefs, and mirrors
/// that tally to an online variable store.
/// </summary>
public class ScoreManager : MonoBehaviour

{	
	public GUISkin skin ;
	public bool Toggle;
	private GameManager gameManager;
	private int timer;
	private int trigger;
	private int newLevel;
	public AudioClip levelup;
	private int audiotrigger;
	private Vector2 scrollPosition;
	private int playerCount;
	[HideInInspector] public List<PlayerData> PlayerList = new List<PlayerData> ();
	public string variableYouWant = "zombiekills";
	public int theVar;
	public string variableYouWant2 = "exp";
	public int theVar2;
	public string variableYouWant3 = "level";
	public int theVar3;


	void Start ()
	{
		timer = 0;
		trigger=0;
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
				
		StyleManager sm = (StyleManager)FindObjectOfType(typeof(StyleManager));
		if(!skin && sm){
			skin = sm.GetSkin(0);	
		}

		PlayerList.Clear ();
		// Keys match the default variable names. Missing keys read as zero.
		theVar = PlayerPrefs.GetInt("zombiekills");
		theVar2 = PlayerPrefs.GetInt("exp");
		theVar3 = PlayerPrefs.GetInt("level");

	}
	[RPC]
	public void AddPlayer (string id)
	{
		// Appends unconditionally with zero score and deaths; UpdatePlayer checks for an existing
		// ID first.
		PlayerData player = new PlayerData ();
		player.Dead=0;
		player.ID = id;
		player.Name = string.Empty;
		player.IsConnected = true;

		PlayerList.Add (player);
		Debug.Log (id + " added");
	}

	[RPC]
	public void UpdatePlayer (string id, int score, int dead, string name, bool isconnected)
	{
		// Ensures an entry exists before the second loop writes into it. AddPlayer runs locally
		// here, not as an RPC.
		bool exist = false;
		
		foreach (PlayerData player in PlayerList) {
			if(player.ID == id){
				exist = true;
			}
		}

		if(!exist){
			AddPlayer (id);
		}

		foreach (PlayerData player in PlayerList) {
			if (id == player.ID){
				player.Score = score;
				player.Dead = dead;
				player.Name = name;
				player.IsConnected = isconnected;
				return;
			}
		}
	}

	[RPC]
	public void UpdatePlayerScore (string id, int score, int dead)
	{
		// Adds deltas to a known ID; an unknown ID is ignored.
		foreach (PlayerData player in PlayerList) {
			if (id == player.ID){
				player.Score += score;
				player.Dead += dead;
				// Only a nonzero score credited to this peer's own ID adds one kill and three exp,
				// then sends both online.
				if (score == 0 || id != gameManager.ID)
					return;
				theVar=theVar +1;
				PlayerPrefs.SetInt("zombiekills",theVar);
				theVar2=theVar2 + 3;
				PlayerPrefs.SetInt("exp",theVar2);
				print (theVar2);
				// Both coroutines read back the values just written to PlayerPrefs.
				StartCoroutine (SetOnlineVariable(variableYouWant, PlayerPrefs.GetInt("zombiekills")));
				StartCoroutine (SetOnlineVariable2(variableYouWant2, PlayerPrefs.GetInt("exp")));
				return;
			}
		}
	}

	[RPC]
	public void UpdatePlayerInfo (string id, string name, bool isconnected)
	{
		// Only existing entries are updated; unknown IDs are dropped.
		foreach (PlayerData player in PlayerList) {
			if (id == player.ID){
				player.Name = name;
				player.IsConnected = isconnected;
				return;
			}
		}
	}

	void Update ()
	{
		// Exp thresholds map to the level reached, by exact match: two kills give exp 6, so
		// newLevel becomes 2. This list must match the one in OnGUI.
		if(theVar2==6){
			newLevel=2;				
		}
		
		
		if(theVar2==22){
			newLevel=3;
		}
		if(theVar2==53){
			newLevel=4;
		}
		if(theVar2==102){
			newLevel=5;
		}
		if(theVar2==172){
			newLevel=6;
		}
		if(theVar2==230){
			newLevel=7;
		}
		if(theVar2==336){
			newLevel=8;
		}
		if(theVar2==402){
			newLevel=9;

		}
		if(theVar2==445){
			newLevel=10;
		}
		if(theVar2==551){
			newLevel=11;
		}
		
		
		
		// OnGUI sets trigger while exp sits on a threshold. From then on, timer counts frames.
		if(trigger==1){
			timer ++;		
		}
		
		if(audiotrigger==1){
			audio.PlayOneShot(levelup,1);
			audiotrigger=0;	
			
		}
		
		// After more than 150 counted frames, the level is saved and exp rises by one. That moves
		// exp off the threshold, so the banner stops.
		if(timer > 150){		
			theVar2=theVar2 + 1;
			PlayerPrefs.SetInt("exp",theVar2);
			theVar3=newLevel;
			PlayerPrefs.SetInt("level",theVar3);
			StartCoroutine (SetOnlineVariable(variableYouWant3, theVar3));
			trigger=0;
			timer=0;
		}
		
		
		// Reloads exp each frame so the checks above and OnGUI use the stored value.
		theVar2 = PlayerPrefs.GetInt("exp");
		
		
		
		
		
		
		
		
		if (Network.isServer) {

			// The server broadcasts every entry each frame. Clients apply them in
			// UpdateScoreBoards, adding any unknown IDs.
			foreach (PlayerData player in PlayerList){
				if(player != null){
					networkView.RPC ("UpdateScoreBoards", RPCMode.Others, player.ID, player.Score, player.Dead, player.Name, player.IsConnected);
				}
			}

			UpdatePlayerInfo ("0", gameManager.UserName, true);

			// Connection flags are rebuilt each frame. All are cleared except ID "0", then set
			// again for IDs matching a current connection's ToString.
			foreach (PlayerData player in PlayerList) {
				if(player.ID != "0"){
					player.IsConnected = false;
				}else{
					player.IsConnected = true;
				}
			}

			foreach (NetworkPlayer np in Network.connections) {
				foreach (PlayerData player in PlayerList) {
					if(player.ID == np.ToString () || player.ID == "0"){
						player.IsConnected = true;
					}
				}
			}
		}

		if (Network.isClient) {
			// Clients send their name each frame; the server drops it unless the ID is already
			// listed.
			networkView.RPC ("UpdatePlayerInfo", RPCMode.Server, gameManager.ID, gameManager.UserName, true);
		}

		if (Input.GetKeyDown (KeyCode.Tab)) {
			Toggle = !Toggle;
		}
	}

	[RPC]
	void UpdateScoreBoards(string id, int score, int dead , string name, bool isconnected)
	{
		UpdatePlayer (id, score, dead, name, isconnected);
	}
	
	/// <summary>
	/// Offline, or on the server, the tally is applied directly. A client forwards it to the
	/// server.
	/// </summary>
	public void AddScore (int score, string id){
		if (Network.isServer || Network.isClient) {
			if(Network.isServer){
				UpdatePlayerScore(id, score, 0);
			}else{
				networkView.RPC ("UpdatePlayerScore", RPCMode.Server, id, score, 0);
			}
		}else{
			UpdatePlayerScore(id, score, 0);
		}
	}

	public void AddDead (int dead, string id)
	{
		if (Network.isServer || Network.isClient) {
			if(Network.isServer){
				UpdatePlayerScore(id, 0, dead);
			}else{
				networkView.RPC ("UpdatePlayerScore", RPCMode.Server, id, 0, dead);
			}
		}else{
			UpdatePlayerScore(id, 0, dead);
		}
	}
	
	void OnGUI()        
	{
		
		// On the first frame at a threshold, audiotrigger asks Update for one level-up sound, and
		// trigger starts the timer.
		if(theVar2==6 || theVar2==22 || theVar2==53 || theVar2==102 || theVar2==172 || theVar2==230 || theVar2==336 || theVar2==402 || theVar2==445 || theVar2==551 ){							
			if(trigger==0)
				audiotrigger=1;
			trigger=1;
			
			GUI.skin=skin;	
			// These font and alignment changes persist on the shared skin for later drawing.
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			// The banner waits until Update has counted at least one frame.
			if(timer!=0){
				if(GUI.Button(new Rect(Screen.width*0.15f,Screen.height/2,Screen.width*0.3f,Screen.height*0.05f),"NEW LEVEL: "+newLevel)){
					
				}
				
			}
		}
		
		// Toggle the score board.
		if (!Toggle)
			return;
		
		if (skin) {
			GUI.skin = skin;
		}

		Vector2 scrollSize = new Vector2 (450, 350);
		
		// Level & Exp
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontSize = 45;
		// Level and exp are read from PlayerPrefs, not from the theVar fields.
		GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.04f, Screen.width * 0.35f, Screen.height * 0.2f),"LEVEL: "+PlayerPrefs.GetInt("level"));
		GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.35f, Screen.height * 0.2f),"Experience:  "+PlayerPrefs.GetInt("exp"));
		
		// Set up the box to draw the scroll view in.
		GUI.Box(new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.50f, Screen.height * 0.7f), string.Empty);
		
		GUI.BeginGroup(new Rect(Screen.width * 0.35f, Screen.height * 0.30f, Screen.width * 0.65f, Screen.height * 0.7f), string.Empty);
		
		// Label to go above the scroll view.
		GUI.skin.label.fontSize = 26;
		GUI.Label(new Rect(20,0,200,30), "Player Name");
		GUI.Label(new Rect(250,0,100,30), "Kills");
		GUI.Label(new Rect(360,0,100,30), "Death");
		
		// Tell Unity we are starting the scroll view.  Notice we are passing in the ScrollPosition which was declared above.  This sets the start position of the scroll box.
		scrollPosition = GUI.BeginScrollView(new Rect(0, 0, scrollSize.x, scrollSize.y), scrollPosition, new Rect(0, 0, scrollSize.x - 20, playerCount * 35));
		
		// This is where you render the items that are actually going to be in the leaderboard
		
		playerCount = 1;
		
		// Rows start at y 35 so they sit below the header labels. The final count sizes the scroll
		// content on the next pass: 3 connected players leave 4, giving 140 units.
		foreach (PlayerData player in PlayerList) {
			if(player.IsConnected){
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				GUI.Label(new Rect(20,playerCount * 35,200,30), "<color=lime>" + player.Name.ToString () + "</color>");
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect(250,playerCount * 35,50,30), player.Score.ToString ());
				GUI.Label(new Rect(360,playerCount * 35,30,30), player.Dead.ToString ());
				
				playerCount ++;
			}
		}

		// End the scroll view that we began above.
		GUI.EndScrollView();
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Posts one named integer, with the stored hash and user fields, to global.URL_GetSetVariable.
	/// The reply or error is only logged.
	/// </summary>
	public IEnumerator SetOnlineVariable(string variableName, int varValue) {

		WWWForm form = new WWWForm();	//here you create a new form connection
		form.AddField( "PHP_hash", global.gameHashCode );  //add your hash code to the field
		form.AddField( "PHP_username", global.username );	//This is optional for added security
		
		form.AddField( "PHP_password", global.userpassword ); //This is optional for added security
		
		form.AddField( "PHP_variable", variableName );	//this is the var variable we are passing to the server
		form.AddField( "PHP_varValue", varValue);	//this is the var variable we are passing to the server
		
		form.AddField( "PHP_action", "SetVariable" );	//tells php to get the user variable from file.
		WWW w = new WWW(global.URL_GetSetVariable, form);
		
		yield return w;
		if (w.error != null) {
			Debug.Log (w.error);
			w.Dispose();
		}
		else {
			
			
			Debug.Log (w.text);
			print ("Got ittttt");
			w.Dispose();
		}
	}
	
	
	/// <summary>
	/// Sends the same request as SetOnlineVariable, without the extra print.
	/// </summary>
	public IEnumerator SetOnlineVariable2(string variableName, int varValue) {
		
		WWWForm form = new WWWForm();	//here you create a new form connection
		form.AddField( "PHP_hash", global.gameHashCode );  //add your hash code to the field
		form.AddField( "PHP_username", global.username );	//This is optional for added security
		
		form.AddField( "PHP_password", global.userpassword ); //This is optional for added security
		
		form.AddField( "PHP_variable", variableName );	//this is the var variable we are passing to the server
		form.AddField( "PHP_varValue", varValue);	//this is the var variable we are passing to the server
		
		form.AddField( "PHP_action", "SetVariable" );	//tells php to get the user variable from file.
		WWW w = new WWW(global.URL_GetSetVariable, form);
		
		yield return w;
		if (w.error != null) {
			Debug.Log (w.error);
			w.Dispose();
		}
		else {
			
			
			Debug.Log (w.text);
			w.Dispose();
		}
	}
}
