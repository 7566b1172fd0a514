/*
 * Holds a Good and a Bad position plus two tk2d sprites for each side, and switches each side's
 * sprite GameObjects on or off together, skipping any sprite that is null.
 */
using UnityEngine;

public class EntityDecriptor
{
	public Vector3 GoodPos;
	public Vector3 BadPos;
	public tk2dSprite Good;
	public tk2dSprite Bad;
	public tk2dSprite Good2;
	public tk2dSprite Bad2;
	
	public void EnableBadSprites(bool isEnable)
	{
		if (Bad != null)
		{
			Bad.gameObject.SetActive(isEnable);
		}
		
		if (Bad2 != null)
		{
			Bad2.gameObject.SetActive(isEnable);
		}
	}
	
	public void EnableGoodSprites(bool isEnable)
	{
		if (Good != null)
		{
			Good.gameObject.SetActive(isEnable);
		}
		
		if (Good2 != null)
		{
			Good2.gameObject.SetActive(isEnable);
		}
	}
}
