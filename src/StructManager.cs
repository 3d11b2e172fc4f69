/*
 * Serializable data for tower progress and rewards. A tower list holds 30 towers, each with three
 * star values, plus a current index. The reward entries pair an id with either a count or a rate.
 */
using System;
using UnityEngine;

public class StructManager : MonoBehaviour
{
}
[Serializable]
public class ItemTower
{
	public ItemTower()
	{
		this.star = new int[3];
	}

	public int[] star;
}
[Serializable]
public class ListItemTower
{
	public ListItemTower()
	{
		this.indexTower = 0;
		this.itemTowers = new ItemTower[30];
		for (int i = 0; i < this.itemTowers.Length; i++)
		{
			this.itemTowers[i] = new ItemTower();
		}
	}

	public ItemTower[] itemTowers;

	public int indexTower;
}
[Serializable]
public class RewaredTower
{
	public int id;

	public int count;
}
[Serializable]
public class RewaredNormal
{
	public int id;

	public float rate;
}
