/*
 * Serializable recipe data: a result item, the items and counts it needs, and a craft time.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemCrafter
{
	public ItemData ItemResult;
	public ItemNeeded[] ItemNeeds;
	public float CraftTime = 2.0f;
}

[Serializable]
public class ItemNeeded
{
	public ItemData Item;
	public int Num;
}
