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
	
	int skinNumber;
	// Use this for initialization
	void Start () {
		// Integer Range excludes the upper bound: skinNumber is 1 to 8, one per skin.
		skinNumber = Random.Range(1, 9);
		print (skinNumber);
	}
	
	// Update is called once per frame
	void Update () {
		// skinNumber is fixed in Start, so each zombie keeps one skin; material gives this renderer its
		// own copy.
		if (skinNumber == 1){renderer.material.SetTexture ("_MainMap", AKskinOne);}
		if (skinNumber == 2){renderer.material.SetTexture ("_MainMap", AKskinTwo);}
		if (skinNumber == 3){renderer.material.SetTexture ("_MainMap", AKskinThree);}
		if (skinNumber == 4){renderer.material.SetTexture ("_MainMap", AKskinFour);}
		if (skinNumber == 5){renderer.material.SetTexture ("_MainMap", AKskinFive);}
		if (skinNumber == 6){renderer.material.SetTexture ("_MainMap", AKskinSix);}
		if (skinNumber == 7){renderer.material.SetTexture ("_MainMap", AKskinSeven);}
		if (skinNumber == 8){renderer.material.SetTexture ("_MainMap", AKskinEight);}
		

}
}
