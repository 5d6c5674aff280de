/*
 * Pairs a bullet id with its level.
 */
using UnityEngine;

public class BulletTag {

	public int id;
	public int level;

	public BulletTag(int id, int level)
	{
		this.id = id;
		this.level = level;
	}
	

}
