using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class ObjectSpawn : MonoBehaviour
{
	
	public GameObject Item;
	public int Group = 2;
	
	// Use this for initialization
	void Start ()
	{
		if (Item != null) {
			if (Network.isServer || Network.isClient) {

				//Only for server.
				if (Network.isServer){
					Network.Instantiate (Item, transform.position, transform.rotation, Group);
				}

				// Networked, the marker is removed on every peer, but only the server creates the
				// item.
				Destroy (gameObject);
			} else {
				Instantiate (Item, transform.position, transform.rotation);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
