/*
 * Keeps its game object alive across scene loads; Start does nothing.
 */
using UnityEngine;



[RequireComponent (typeof (NetworkView))]
public class ObjectPlacing : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
	
	}
	

}
