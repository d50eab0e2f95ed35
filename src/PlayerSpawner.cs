using UnityEngine;

public class PlayerSpawner : MonoBehaviour {

	public Vector3 Offset = Vector3.up;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnDrawGizmos ()
	{
	}

	/// <summary>
	/// Gets the spawn point of the player.
	/// </summary>
	/// <returns>The point.</returns>
	public Vector3 SpawnPoint ()
	{
		// Picks a random offset on x and z within half the local scale, truncated to whole units.
		// The integer Range excludes its max, so scale 5 gives -2 to 1.
		return DetectGround (transform.position + new Vector3 (Random.Range (-(int)(transform.localScale.x / 2), (int)(transform.localScale.x / 2)), 0, Random.Range (-(int)(transform.localScale.z / 2), (int)(transform.localScale.z / 2))));
	}

	/// <summary>
	/// Spawn the specified player.
	/// </summary>
	/// <param name="player">Player.</param>
	public GameObject Spawn (GameObject player)
	{
		Vector3 spawnPoint = SpawnPoint ();
		
		if (Network.isClient || Network.isServer) {
			Debug.Log ("Spawn " + player.name);
			return (GameObject)Network.Instantiate (player, spawnPoint, Quaternion.identity, 0);
		}

		Debug.Log ("Spawn " + player.name);
		return (GameObject)Instantiate (player, spawnPoint, Quaternion.identity);
	}

	/// <summary>
	/// Detects the ground.
	/// </summary>
	/// <returns>The ground.</returns>
	/// <param name="position">Position.</param>
	private Vector3 DetectGround(Vector3 position)
	{
		RaycastHit hit;

		// Casts straight down up to 1000 units. On a miss, the raw point is returned without
		// Offset.
		if (Physics.Raycast(position, -Vector3.up, out hit, 1000))
			return hit.point + Offset;
		else
			return position;
	}
}
