using UnityEngine;

/// <summary>
/// Derives from StickerEffect and adds no behaviour of its own.
/// </summary>
public class WeaponEffect : StickerEffect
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
