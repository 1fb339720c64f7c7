// Stand-in for the 2D Toolkit plug-in: a sprite is a collection and a sprite id within it.
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	public int spriteId;

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		spriteId = newSpriteId;
	}
}
