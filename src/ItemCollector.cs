/*
 * Plain data holder pairing an ItemData with index, count, flag and tag values.
 */
using System;

public class ItemCollector
{
	public ItemData Item;
	public int Index = 0;
	public int Num = 0;
	public bool Active = false;
	public int NumTag = -1;
}
