using UnityEngine;

/// <summary>
/// This empty base effect requires an AudioSource on the same object.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class StickerEffect : MonoBehaviour
{
		
		
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
