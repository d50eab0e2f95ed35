/*
 * Holds the local player's ID and user name as public strings, set from outside.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

	public string ID;
	public string UserName;
}
