using UnityEngine;

public class changezombieskin : MonoBehaviour {
	public Texture AKskinOne;
	public Texture AKskinTwo;
	public Texture AKskinThree;
	public Texture AKskinFour;
	public Texture AKskinFive;
	public Texture AKskinSix;
	public Texture AKskinSeven;
	public Texture AKskinEight;
	
	int rando;
	int whichAK;
	// Use this for initialization
	void Start () {
		// Integer Range excludes the upper bound: rando is 1 to 8, one per skin.
		rando = Random.Range(1, 9);
		print (rando);
	}
	
	// Update is called once per frame
	void Update () {
		// rando is fixed in Start, so each zombie keeps one skin; material gives this renderer its
		// own copy.
		if (rando == 1){renderer.material.SetTexture ("_MainMap", AKskinOne);}
		if (rando == 2){renderer.material.SetTexture ("_MainMap", AKskinTwo);}
		if (rando == 3){renderer.material.SetTexture ("_MainMap", AKskinThree);}
		if (rando == 4){renderer.material.SetTexture ("_MainMap", AKskinFour);}
		if (rando == 5){renderer.material.SetTexture ("_MainMap", AKskinFive);}
		if (rando == 6){renderer.material.SetTexture ("_MainMap", AKskinSix);}
		if (rando == 7){renderer.material.SetTexture ("_MainMap", AKskinSeven);}
		if (rando == 8){renderer.material.SetTexture ("_MainMap", AKskinEight);}
		

}
}
