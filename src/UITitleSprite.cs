using UnityEngine;

/// <summary>
/// The title menu: four menu buttons (start, option, help, fish album) that slide in from x = 640
/// one after another, the Facebook button and the promotion-zone icon. Hit tests take a touch
/// already mapped by TouchManager.TouchPoint with the origin at the centre.
/// </summary>
public class UITitleSprite : MonoBehaviour
{
	public RF_SpriteManager spriteMan;

	Sprite[] menuButton;
	Sprite facebook;
	Sprite renmenexZone;

	bool bShow;
	bool bHide;

	float[] velocity;
	float moveStartTime;

	/// <summary>
	/// True while the menu buttons slide in.
	/// </summary>
	public bool IsStart
	{
		get { return bShow; }
	}

	// Built in Awake, so TitleControl.Start finds the sprites whatever the order of the Starts.
	void Awake()
	{
		velocity = new float[4];

		float halfScreenHeight = GlobalData.Instance().HalfCamerHeight;

		// Buttons are 120 apart, the lowest one 90 above the bottom edge. Each button's atlas
		// cell is 360x110 in column 0, row i; the pressed look sits beside it at x 360.
		menuButton = new Sprite[4];
		string[] buttonName = { "MenuStart", "MenuOption", "MenuHelp", "MenuFishAlbum" };

		for(int i = 0; i < 4; i++)
		{
			GameObject temp = new GameObject(buttonName[i]);
			temp.transform.position = new Vector3(640f, -(halfScreenHeight - 90f) + (3 - i) * 120f, 0f);
			temp.transform.parent = transform;
			temp.layer = GlobalData.Layer.UI;
			menuButton[i] = spriteMan.AddSprite(temp, 360, 110, 0, 110 * (i + 1), 360, 110, false);
		}

		// facebook button, upper left
		GameObject obj = new GameObject("Facebook");
		obj.transform.position = new Vector3(-250f, halfScreenHeight - 60f, 0f);
		obj.transform.parent = transform;
		obj.layer = GlobalData.Layer.UI;
		facebook = spriteMan.AddSprite(obj, 100, 100, 720, 100, 100, 100, false);

		// promotion zone icon, upper right
		obj = new GameObject("RENMENEXZone");
		obj.transform.position = new Vector3(250f, halfScreenHeight - 60f, 0f);
		obj.transform.parent = transform;
		obj.layer = GlobalData.Layer.UI;
		renmenexZone = spriteMan.AddSprite(obj, 100, 100, 720, 200, 100, 100, false);

		ShowMenu();
	}

	void Update()
	{
		if(bShow)
		{
			Slide(0f);

			// The last button starts 0.3 s late, so the others have settled when it arrives.
			if(menuButton[3].clientTransform.position.x < 1f)
			{
				for(int i = 0; i < 4; i++)
				{
					Vector3 tempPos = menuButton[i].clientTransform.position;
					tempPos.x = 0f;
					menuButton[i].clientTransform.position = tempPos;
					menuButton[i].Transform();
				}
				bShow = false;
			}
		}
		else if(bHide)
		{
			Slide(640f);

			// Off screen the buttons are hidden until the next ShowMenu.
			if(menuButton[3].clientTransform.position.x > 639f)
			{
				for(int i = 0; i < 4; i++)
				{
					menuButton[i].hidden = true;
				}
				bHide = false;
			}
		}
	}

	/// <summary>
	/// Moves the buttons toward x, each starting 0.1 s after the one above it.
	/// </summary>
	void Slide(float x)
	{
		// A start time of zero means the slide has not begun; the first frame stamps it.
		if(moveStartTime == 0) moveStartTime = Time.time;

		for(int i = 0; i < 4; i++)
		{
			if(Time.time - moveStartTime < 0.1f * i)
				break;

			Vector3 tempPos = menuButton[i].clientTransform.position;
			tempPos.x = Mathf.SmoothDamp(tempPos.x, x, ref velocity[i], 0.2f);
			menuButton[i].clientTransform.position = tempPos;
			menuButton[i].Transform();
		}
	}

	public void ShowMenu()
	{
		for(int i = 0; i < 4; i++)
		{
			menuButton[i].hidden = false;
			MenuButtonState(i, false);
			velocity[i] = 0;
		}
		facebook.hidden = false;
		FacebookState(false);

		bHide = false;
		bShow = true;
		moveStartTime = 0;
	}

	public void HideMenu()
	{
		for(int i = 0; i < 4; i++)
		{
			velocity[i] = 0;
		}
		facebook.hidden = true;

		bShow = false;
		bHide = true;
		moveStartTime = 0;
	}

	/// <summary>
	/// Hit box 340x100 around the button's centre; edges do not count.
	/// </summary>
	public bool CheckMenuButton(int index, Vector3 touchPos)
	{
		return Hit(menuButton[index], 170f, touchPos);
	}

	public void MenuButtonState(int index, bool bPress)
	{
		if(!bPress)
		{
			menuButton[index].lowerLeftUV = spriteMan.PixelCoordToUVCoord(0, 110 * (index + 1));
		}
		else
		{
			menuButton[index].lowerLeftUV = spriteMan.PixelCoordToUVCoord(360, 110 * (index + 1));
		}
	}

	public bool CheckFacebook(Vector3 touchPos)
	{
		return Hit(facebook, 50f, touchPos);
	}

	public void FacebookState(bool bPress)
	{
		if(!bPress)
		{
			facebook.lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 100);
		}
		else
		{
			facebook.lowerLeftUV = spriteMan.PixelCoordToUVCoord(820, 100);
		}
	}

	public bool CheckRENMENEXZone(Vector3 touchPos)
	{
		return Hit(renmenexZone, 50f, touchPos);
	}

	public void ShowRENMENEXZoneIcon(bool bShowIcon)
	{
		renmenexZone.hidden = !bShowIcon;
	}

	/// <summary>
	/// Within halfWidth either side of the sprite's centre and 50 above or below it; edges do not count.
	/// </summary>
	static bool Hit(Sprite sprite, float halfWidth, Vector3 touchPos)
	{
		Vector3 pos = sprite.clientTransform.position;
		return (pos.x + halfWidth > touchPos.x) && (pos.x - halfWidth < touchPos.x) &&
		       (pos.y + 50f > touchPos.y) && (pos.y - 50f < touchPos.y);
	}
}
