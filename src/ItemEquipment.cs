/*
 * A base item whose virtual Action does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class ItemEquipment : MonoBehaviour
{

	public virtual void Action ()
	{
	
	}
}
