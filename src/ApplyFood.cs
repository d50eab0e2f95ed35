/*
 * When started, finds a CharacterSystem on the root object, adds food and drink, and heals by
 * applying negative damage. It then destroys its own object, through the network when connected.
 */
using UnityEngine;

[RequireComponent (typeof (NetworkView))]
public class ApplyFood : MonoBehaviour
{

	public int FoodPlus = 10;
	public int DrinkPlus = 10;
	public int HealthPlus = 10;
	
	// Use this for initialization
	
	void Start ()
	{

		CharacterSystem player;

		if (transform.root)
			player = transform.root.GetComponent<CharacterSystem> ();
		else
			player = transform.GetComponent<CharacterSystem> ();


		if (player) {

			player.Eating (FoodPlus);
			player.Drinking (DrinkPlus);

			string id = string.Empty;

			if(player.gameManager){
				id = player.gameManager.ID;
			}

			// Negative damage heals; the id stays empty when the player has no game manager.
			player.ApplyDamage (-HealthPlus, Vector3.zero, id);
		}
	
		if (Network.isClient || Network.isServer) {
			Network.Destroy (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
}
