// Stand-in for the sprite batcher plugin's linked manager: an RF_SpriteManager whose sprites
// follow their client objects every frame without the caller asking.
public class LinkedSpriteManager : RF_SpriteManager
{
	void LateUpdate()
	{
		foreach (Sprite s in Sprites)
			s.Transform();
	}
}
