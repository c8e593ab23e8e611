// Stand-in for the sprite batcher plugin's manager: a MonoBehaviour that owns the Sprites drawn
// with one material, and converts texture pixels to UV space by that material's texture size.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class RF_SpriteManager : MonoBehaviour
{
	// Every live manager, for the host's screen listing.
	public static readonly List<RF_SpriteManager> All = new List<RF_SpriteManager>();

	// Texture size used when the material has no texture (a blank placeholder); the host may set it.
	public static int defaultTextureWidth = 1024;
	public static int defaultTextureHeight = 1024;

	public Material material;

	List<Sprite> sprites = new List<Sprite>();

	public ReadOnlyCollection<Sprite> Sprites
	{
		get { return sprites.AsReadOnly(); }
	}

	void Awake()
	{
		Register();
	}

	void OnDestroy()
	{
		All.Remove(this);
	}

	void Register()
	{
		if (!All.Contains(this))
			All.Add(this);
	}

	public Sprite AddSprite(GameObject client, float width, float height, int left, int bottom, int pixelWidth, int pixelHeight, bool billboarded = false)
	{
		Register();
		Sprite s = new Sprite(this, client, width, height, billboarded);
		s.lowerLeftUV = PixelCoordToUVCoord(left, bottom);
		s.uvDimensions = PixelSpaceToUVSpace(pixelWidth, pixelHeight);
		sprites.Add(s);
		return s;
	}

	public void RemoveSprite(Sprite sprite)
	{
		if (sprite == null)
			return;
		sprites.Remove(sprite);
		if (sprite.manager == this)
			sprite.manager = null;
	}

	// Pixel coordinates count from the texture's top left; UV from its bottom left.
	public Vector2 PixelCoordToUVCoord(int x, int y)
	{
		return new Vector2(x / (float)TextureWidth(), 1.0f - y / (float)TextureHeight());
	}

	public Vector2 PixelSpaceToUVSpace(int width, int height)
	{
		return new Vector2(width / (float)TextureWidth(), height / (float)TextureHeight());
	}

	int TextureWidth()
	{
		if (material != null && material.mainTexture != null && material.mainTexture.width > 0)
			return material.mainTexture.width;
		return defaultTextureWidth;
	}

	int TextureHeight()
	{
		if (material != null && material.mainTexture != null && material.mainTexture.height > 0)
			return material.mainTexture.height;
		return defaultTextureHeight;
	}
}
