using UnityEngine;

public class ItemPickup : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// This empty virtual hook does nothing here; derived classes may override it.
	/// </summary>
	public virtual void Pickup(CharacterInventory inventory){}

	void Update ()
	{
	
	}
}
