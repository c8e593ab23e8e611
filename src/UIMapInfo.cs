/*
 * Drives an animated map-information panel made of a tilted picture card, a second card used only
 * for transitions, a title strip, two info bands, a fish-name label and a 3D fish model. Start
 * builds the sprites and hides them. Callers then use SelectMap to bring the panel in, NextMap or
 * PrevMap to step between the five maps, and SelectOut to send it away. Those methods only set
 * poses, per-map data and one of four state flags. Update reads the flags each frame and eases the
 * pieces toward targets with SmoothDamp, clearing a flag when its key sprite passes a threshold.
 */
using UnityEngine;

public class UIMapInfo : MonoBehaviour
{

	/// <summary>
	/// Anchor for the fish model. Update moves this transform, and the model parented to it in
	/// SetMapData follows.
	/// </summary>
	public Transform fishTransform;
	/// <summary>
	/// Start reparents this label under the lower band, so the label slides with that band.
	/// </summary>
	public MenuNameManager fishNameTxt;
	
	/// <summary>
	/// Awake chooses the material from GlobalData's language setting: kor_mat for KOREA, en_mat for
	/// any other language.
	/// </summary>
	public Material kor_mat;
	public Material en_mat;
	
	private RF_SpriteManager spMan;
	/// <summary>
	/// Shows the current map's picture. SetMapData re-points its UVs for each map index.
	/// </summary>
	private Sprite mapInfoPic;
	/// <summary>
	/// Holds the previous map's picture during NextMap and PrevMap, so it can slide out while
	/// mapInfoPic slides in. It is created off to the left at x=-700.
	/// </summary>
	private Sprite mapInfoPicOther;
	private Sprite mapName;
	private Sprite mapInfoBand01;
	private Sprite mapInfoBand02;
	
	/// <summary>
	/// Fish model for the current map. SetMapData replaces it, HideAll destroys it, and SelectOut
	/// treats null as nothing being shown.
	/// </summary>
	private GameObject fishObject;
	
	/// <summary>
	/// State flags read by Update: bSelect runs the slide-in, bNext and bPrev the card swaps, and
	/// bOut the slide-out. Each is cleared when its animation's stop test is met, or by HideAll.
	/// </summary>
	private bool bSelect;
	private bool bNext;
	private bool bPrev;
	private bool bOut;
	
	/// <summary>
	/// Current map index. NextMap and PrevMap wrap it; Update also reads it to pick the fish's
	/// resting height.
	/// </summary>
	private int nSelectIndex;
	
	/// <summary>
	/// SmoothDamp velocities, one per animated value: 00 picture x, 01 title y, 02 first band x, 03
	/// second band x, 04 picture angle, 05 other card x, 06 other card angle, 07 fish y. They are
	/// zeroed when an animation starts so leftover speed does not carry over.
	/// </summary>
	private float velocity00 = 0.0f;
	private float velocity01 = 0.0f;
	private float velocity02 = 0.0f;
	private float velocity03 = 0.0f;
	private float velocity04 = 0.0f;
	private float velocity05 = 0.0f;
	private float velocity06 = 0.0f;
	private float velocity07 = 0.0f;
	
	/// <summary>
	/// Horizontal spread factor for the bands. Awake sets it to 1.25 on iPAD models, which places
	/// the first band at -195*1.25 = -243.75 instead of -195.
	/// </summary>
	private float xRatio = 1.0f;
	
	/// <summary>
	/// True while the slide-out started by SelectOut is still running.
	/// </summary>
	public bool InfoOut
	{
		get { return bOut; }
	}
	
	/// <summary>
	/// True while the slide-in started by SelectMap is still running. NextMap and PrevMap refuse to
	/// act during it.
	/// </summary>
	public bool InfoIn
	{
		get { return bSelect; }
	}

	// Use this for initialization
	void Awake () {
		spMan = GetComponent<RF_SpriteManager>();
		
		if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.KOREA)
		{
			spMan.material = kor_mat;
		}else{
			spMan.material = en_mat;
		}
		
		spMan.transform.position = new Vector3(0.0f, 0.0f, 5.0f);
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
		{
			xRatio = 1.25f;
		}
	}
	
	// Use this for initialization
	void Start () {

		float halfHeight = GlobalData.Instance().HalfCamerHeight;
		
		GameObject tmpObj = new GameObject("MapInfoPic");
		
		tmpObj.transform.position = new Vector3(0.0f, 60.0f, 0.0f);
		tmpObj.transform.parent = transform;
		tmpObj.transform.Rotate(0.0f, 0.0f, 12.0f);
		tmpObj.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		tmpObj.layer = GlobalData.Layer.UI;
		// The picture starts at atlas cell (0, 370), the same cell SetMapData computes for index
		// 0.
		mapInfoPic = spMan.AddSprite(tmpObj, 310.0f, 370.0f, 0, 370, 310, 370, false);
		
		
		tmpObj = new GameObject("MapInfoPic2");
		
		tmpObj.transform.position = new Vector3(-700.0f, 60.0f, 0.0f);
		tmpObj.transform.parent = transform;
		tmpObj.transform.Rotate(0.0f, 0.0f, 40.0f);
		tmpObj.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		tmpObj.layer = GlobalData.Layer.UI;
		// Starts off the left side at a 40° tilt. NextMap and PrevMap reposition it before using
		// it.
		mapInfoPicOther = spMan.AddSprite(tmpObj, 310.0f, 370.0f, 0, 370, 310, 370, false);
		

		tmpObj = new GameObject("MapName");
		
		tmpObj.transform.position = new Vector3(0.0f, 320.0f, 0.0f);
		tmpObj.transform.parent = transform;
		tmpObj.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		tmpObj.layer = GlobalData.Layer.UI;
		// Atlas rect (620, 446, 320x76) is the same one SetMapData picks for MAP_1_PERCH.
		mapName = spMan.AddSprite(tmpObj, 320.0f, 76.0f, 620, 446, 320, 76, false);
		
		tmpObj = new GameObject("MapInfoBand01");
		tmpObj.transform.position = new Vector3(-195.0f*xRatio, -300.0f, 0.0f);
		tmpObj.transform.parent = transform;
		tmpObj.layer = GlobalData.Layer.UI;
		mapInfoBand01 = spMan.AddSprite(tmpObj, 250.0f, 180.0f, 0, 920, 250, 180, false);
		
		tmpObj = new GameObject("MapInfoBand02");
		// On iPAD the factor compounds to 1.25*1.2 = 1.5, so the band sits at x=135 rather than
		// 90. Its y places it 75 units above the bottom edge given by HalfCamerHeight.
		float xscale = xRatio;
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
		{
			xscale *= 1.2f;
		}
		tmpObj.transform.position = new Vector3(90.0f*xscale, -(halfHeight-75.0f), 0.0f);
		tmpObj.transform.parent = transform;
		tmpObj.layer = GlobalData.Layer.UI;
		mapInfoBand02 = spMan.AddSprite(tmpObj, 460.0f, 152.0f, 250, 920, 460, 152, false);
		
		
		// The label is placed 15 units below the band's centre and then parented to it, so the
		// band's slides in Update carry the label too.
		Vector3 pos = fishNameTxt.transform.position;
		pos.y = mapInfoBand02.clientTransform.position.y-15.0f;
		fishNameTxt.transform.position = pos;
		fishNameTxt.transform.parent = mapInfoBand02.clientTransform;
		fishNameTxt.ShowMenuName(0);
		
		// Everything starts hidden, including the label just shown. SelectMap makes the panel
		// visible.
		HideAll();
		
		
		audio.volume = GlobalData.Instance().option.soundVolume;
	}
	
	// Update is called once per frame
	void Update () {
		if(bSelect)
		{
			// The picture eases toward x=10, but the slide-in ends as soon as x reaches 0, so the
			// damping never has to settle exactly on its target. Clearing bSelect here also halts
			// the title, band and fish movement below, since those steps run only under this flag.
			if(mapInfoPic.clientTransform.position.x < 0.0f)
			{
				Vector3 pos = mapInfoPic.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, 10.0f, ref velocity00, 0.30f);
				mapInfoPic.clientTransform.position = pos;

				Vector3 angles = mapInfoPic.clientTransform.eulerAngles;
				angles.z = Mathf.SmoothDampAngle(angles.z, 15.0f, ref velocity04, 0.30f);
				mapInfoPic.clientTransform.eulerAngles = angles;
				
				mapInfoPic.Transform();
			}else {
				// Stop
				bSelect = false;
			}
			
			// SelectMap lifts the title 250 above its resting 320. Here it damps toward 318 and
			// stops once it is at or below 320.
			if(mapName.clientTransform.position.y > 320.0f)
			{
				Vector3 pos = mapName.clientTransform.position;
				pos.y = Mathf.SmoothDamp(pos.y, 318.0f, ref velocity01, 0.25f);
				mapName.clientTransform.position = pos;
				
				mapName.Transform();
			}
			
			// The bands wait until the picture passes x=-80, so they come in after the card is
			// nearly in place.
			if(mapInfoPic.clientTransform.position.x > -80.0f)
			{
				Vector3 pos = mapInfoBand01.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, -195.0f*xRatio, ref velocity02, 0.1f);
				mapInfoBand01.clientTransform.position = pos;
				
				mapInfoBand01.Transform();
				
				pos = mapInfoBand02.clientTransform.position;
				// Uses the same iPAD-compounded factor as Start, so the band returns to the x it
				// was created at.
				float xscale = xRatio;
				if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
				{
					xscale *= 1.2f;
				}
				pos.x = Mathf.SmoothDamp(pos.x, 90.0f*xscale, ref velocity03, 0.1f);
				mapInfoBand02.clientTransform.position = pos;
				
				mapInfoBand02.Transform();
			}
			
			
			Vector2 fishPos = new Vector2();
			
			// Same fish layout as SetMapData. Keep the two in step so the fish rises to the height
			// it was placed at.
			if(nSelectIndex > GlobalData.MAP_3_KING)
			{
				fishPos.x = -204.0f;
				fishPos.y = -355.0f;
			}else{
				fishPos.x = -88.0f;
				fishPos.y = -355.0f;
				if(nSelectIndex == GlobalData.MAP_4_GULA)
				{
					fishPos.y -= 25.0f;	
				}
			}
			
			// The fish rises from -650 toward 1 unit above its resting y, so it passes the check
			// and the check does not trip again.
			if(fishTransform.position.y < GlobalData.ConvertRatioPointY(fishPos.y))
			{
				Vector3 pos = fishTransform.position;
				pos.y = Mathf.SmoothDamp(pos.y, GlobalData.ConvertRatioPointY(fishPos.y+1.0f), ref velocity07, 0.45f);
				fishTransform.position = pos;
			}
		}
		
		if(bNext)
		{
			// The outgoing card, showing the previous map, slides right toward 705 and tilts to
			// -10 until it is past 700. Its motion has no stop of its own; bNext clears only when
			// mapInfoPic reaches x=0.
			if(mapInfoPicOther.clientTransform.position.x < 700.0f)
			{
				Vector3 pos = mapInfoPicOther.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, 705.0f, ref velocity05, 0.20f);
				mapInfoPicOther.clientTransform.position = pos;

				Vector3 angles = mapInfoPicOther.clientTransform.eulerAngles;
				angles.z = Mathf.SmoothDampAngle(angles.z, -10.0f, ref velocity06, 0.20f);
				mapInfoPicOther.clientTransform.eulerAngles = angles;
				
				mapInfoPicOther.Transform();
			}
			
			if(mapInfoPic.clientTransform.position.x < 0.0f)
			{
				Vector3 pos = mapInfoPic.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, 10.0f, ref velocity00, 0.20f);
				mapInfoPic.clientTransform.position = pos;

				Vector3 angles = mapInfoPic.clientTransform.eulerAngles;
				angles.z = Mathf.SmoothDampAngle(angles.z, 15.0f, ref velocity04, 0.20f);
				mapInfoPic.clientTransform.eulerAngles = angles;
				
				mapInfoPic.Transform();
			}else {
				// Stop
				bNext = false;
			}
		}
		
		
		if(bPrev)
		{
			// Mirror of the bNext step. The outgoing card exits left toward -710 at 52°, and the
			// incoming card, placed at +660 by PrevMap, damps toward -10 and stops once it is at
			// or below 0.
			if(mapInfoPicOther.clientTransform.position.x > -700.0f)
			{
				Vector3 pos = mapInfoPicOther.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, -710.0f, ref velocity05, 0.20f);
				mapInfoPicOther.clientTransform.position = pos;

				Vector3 angles = mapInfoPicOther.clientTransform.eulerAngles;
				angles.z = Mathf.SmoothDampAngle(angles.z, 52.0f, ref velocity06, 0.20f);
				mapInfoPicOther.clientTransform.eulerAngles = angles;
				
				mapInfoPicOther.Transform();
			}
			
			if(mapInfoPic.clientTransform.position.x > 0.0f)
			{
				Vector3 pos = mapInfoPic.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, -10.0f, ref velocity00, 0.20f);
				mapInfoPic.clientTransform.position = pos;

				Vector3 angles = mapInfoPic.clientTransform.eulerAngles;
				angles.z = Mathf.SmoothDampAngle(angles.z, 12.0f, ref velocity04, 0.20f);
				mapInfoPic.clientTransform.eulerAngles = angles;
				
				mapInfoPic.Transform();
			}else {
				// Stop
				bPrev = false;
			}
		}
		
		if(bOut)
		{
			// The slide-out sends the title up to 572, the bands out to -597 and 500, the fish
			// down to -655 and the picture left to -690. Each target lies 2 to 10 units past its
			// threshold, so the threshold is crossed in finite time.
			if(mapName.clientTransform.position.y < 570.0f)
			{
				Vector3 pos = mapName.clientTransform.position;
				pos.y = Mathf.SmoothDamp(pos.y, 572.0f, ref velocity01, 0.15f);
				mapName.clientTransform.position = pos;
				
				mapName.Transform();
			}
			
			// Both bands move under the first band's test, so the second band stops when the first
			// passes -595.
			if(mapInfoBand01.clientTransform.position.x > -595.0f)
			{
				
				Vector3 pos = mapInfoBand01.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, -597.0f, ref velocity02, 0.15f);
				mapInfoBand01.clientTransform.position = pos;
				
				mapInfoBand01.Transform();
				
				pos = mapInfoBand02.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, 500.0f, ref velocity03, 0.15f);
				mapInfoBand02.clientTransform.position = pos;
				
				mapInfoBand02.Transform();
			}
			
			if(fishTransform.position.y > -650.0f)
			{
				Vector3 pos = fishTransform.position;
				pos.y = Mathf.SmoothDamp(pos.y, -655.0f, ref velocity07, 0.15f); 
				fishTransform.position = pos;
			}
			
			// Only the picture reaching -680 ends the slide-out. HideAll then hides every piece
			// and destroys the fish, wherever the other pieces have got to.
			if(mapInfoPic.clientTransform.position.x > -680.0f)
			{
				Vector3 pos = mapInfoPic.clientTransform.position;
				pos.x = Mathf.SmoothDamp(pos.x, -690.0f, ref velocity00, 0.15f);
				mapInfoPic.clientTransform.position = pos;

				Vector3 angles = mapInfoPic.clientTransform.eulerAngles;
				angles.z = Mathf.SmoothDampAngle(angles.z, 52.0f, ref velocity04, 0.15f);
				mapInfoPic.clientTransform.eulerAngles = angles;
				
				mapInfoPic.Transform();
			}else {
				// Stop
				bOut = false;
				bSelect = false;
				bNext = false;
				bPrev = false;
				HideAll();
			}
		}
	}
	
	/// <summary>
	/// Hides all sprites and the label, clears the four flags and the velocities, and destroys the
	/// fish model. Positions are left where they are.
	/// </summary>
	public void HideAll()
	{
		mapInfoPic.hidden = true;
		mapInfoPicOther.hidden = true;
		mapName.hidden = true;
		mapInfoBand01.hidden = true;
		mapInfoBand02.hidden = true;
		fishNameTxt.HideMenuName();
		
		bSelect = false;
		bNext = false;
		bPrev = false;
		bOut = false;
		
		velocity00 = 0.0f;
		velocity01 = 0.0f;
		velocity02 = 0.0f;
		velocity03 = 0.0f;
		velocity04 = 0.0f;
		velocity05 = 0.0f;
		velocity06 = 0.0f;
		velocity07 = 0.0f;
		
		GameObject.Destroy(fishObject);
		fishObject = null;
	}
	
	public void SetMapData(int index)
	{
		// Pictures lie in a three-column atlas grid of 310x370 cells starting at y=370, with
		// column index%3 and row index/3. For index 4 that gives (310*1, 370+370*1) = (310, 740).
		mapInfoPic.lowerLeftUV = spMan.PixelCoordToUVCoord(310*(index%3), 370+370*(index/3));
		
		// The previous model is destroyed before a new one is fetched, so only one fish sits under
		// fishTransform.
		if(fishObject != null)
		{
			GameObject.Destroy(fishObject);
		}
		
		fishNameTxt.ShowMenuName(index);
		
		
		// Each of the five map constants selects the title's atlas rect and the fish model for
		// that map. The rect heights are 76, 90, 76, 78 and 78.
		if(index == GlobalData.MAP_1_PERCH)
		{
			mapName.lowerLeftUV = spMan.PixelCoordToUVCoord(620, 446);
			mapName.uvDimensions = spMan.PixelSpaceToUVSpace(320, 76);
			fishObject = GlobalData.Instance().fishObject.GetObject((int)GlobalData.FishEnum.PERCH);
		}else if(index == GlobalData.MAP_2_SALMON)
		{
			mapName.lowerLeftUV = spMan.PixelCoordToUVCoord(620, 536);
			mapName.uvDimensions = spMan.PixelSpaceToUVSpace(320, 90);
			fishObject = GlobalData.Instance().fishObject.GetObject((int)GlobalData.FishEnum.SALMON);
		}else if(index == GlobalData.MAP_3_KING)
		{
			mapName.lowerLeftUV = spMan.PixelCoordToUVCoord(620, 612);
			mapName.uvDimensions = spMan.PixelSpaceToUVSpace(320, 76);
			fishObject = GlobalData.Instance().fishObject.GetObject((int)GlobalData.FishEnum.KING);
		}else if(index == GlobalData.MAP_4_GULA)
		{
			mapName.lowerLeftUV = spMan.PixelCoordToUVCoord(620, 690);
			mapName.uvDimensions = spMan.PixelSpaceToUVSpace(320, 78);
			fishObject = GlobalData.Instance().fishObject.GetObject((int)GlobalData.FishEnum.GULA);
		}else if(index == GlobalData.MAP_5_OTHERS)
		{
			mapName.lowerLeftUV = spMan.PixelCoordToUVCoord(620, 768);
			mapName.uvDimensions = spMan.PixelSpaceToUVSpace(320, 78);
			fishObject = GlobalData.Instance().fishObject.GetObject((int)GlobalData.FishEnum.MARLIN);
		}
		
		// Gravity is turned off so the model stays where it is placed in the UI.
		fishObject.rigidbody.useGravity = false;
		
		int childCnt = fishObject.transform.GetChildCount();
		
		// Moves the model onto the UI layer two levels down, covering its children and their
		// children. Deeper descendants keep their layer.
		for(int i=0; i<childCnt; i++)
		{
			fishObject.transform.GetChild(i).gameObject.layer = GlobalData.Layer.UI;
			
			Transform child = fishObject.transform.GetChild(i);
			
			int childchild = child.GetChildCount();
			for(int j=0; j<childchild; j++)
			{
				child.GetChild(j).gameObject.layer = GlobalData.Layer.UI;
			}
			
			child.gameObject.layer = GlobalData.Layer.UI;
		}
		
		fishObject.layer = GlobalData.Layer.UI;
		
		Vector2 fishPos = new Vector2();
		
		// Indexes above MAP_3_KING place the fish further left at x=-204 and scale it to 700. The
		// others sit at x=-88 and copy fishTransform's scale.
		if(index > GlobalData.MAP_3_KING)
		{
			fishPos.x = -204.0f;
			fishPos.y = -355.0f;
			fishObject.transform.localScale = Vector3.one*700.0f;
		}else{
			fishPos.x = -88.0f;
			fishPos.y = -355.0f;
			if(index == GlobalData.MAP_4_GULA)
			{
				fishPos.y -= 25.0f;	
			}
			fishObject.transform.localScale = fishTransform.localScale;
		}
		
		// The anchor is positioned first and the model is copied to it before parenting, so the
		// model ends up with zero local offset under fishTransform.
		fishTransform.position = new Vector3(fishPos.x, GlobalData.ConvertRatioPointY(fishPos.y), -207.0f);
		fishObject.transform.position = fishTransform.position;
		fishObject.transform.rotation = fishTransform.rotation;
		
		fishObject.transform.parent = fishTransform;
	}
	
	public void SelectMap(int index)
	{
		mapInfoPic.hidden = false;
		mapInfoPicOther.hidden = false;
		mapName.hidden = false;
		mapInfoBand01.hidden = false;
		mapInfoBand02.hidden = false;
		
		
		velocity00 = 0.0f;
		velocity01 = 0.0f;
		velocity02 = 0.0f;
		velocity03 = 0.0f;
		velocity04 = 0.0f;
		velocity05 = 0.0f;
		velocity06 = 0.0f;
		velocity07 = 0.0f;
		
		// SetMapData runs before the offsets below, so the sprites already show the new map while
		// off-screen.
		SetMapData(index);
		
		// The offsets are relative to the current poses. From Start's pose at (0, 60) and 12°, the
		// picture moves to x=-660 at 52°, the title rises 250 and the bands move 450 outward;
		// Update then eases them back. The picture moves in world space, the others in their own
		// space.
		mapInfoPic.clientTransform.Translate(-660.0f, 0.0f, 0.0f, Space.World);
		mapInfoPic.clientTransform.Rotate(0.0f, 0.0f, 40.0f);
		mapInfoPic.Transform();
		
		mapName.clientTransform.Translate(0.0f, 250.0f, 0.0f);
		mapName.Transform();
		
		mapInfoBand01.clientTransform.Translate(-450.0f, 0.0f, 0.0f);
		mapInfoBand01.Transform();
		
		mapInfoBand02.clientTransform.Translate(450.0f, 0.0f, 0.0f);
		mapInfoBand02.Transform();
		
		// The fish anchor drops to y=-650, below its resting height, so the rise in Update has
		// room to play.
		Vector3 pos = fishTransform.position;
		pos.y = -650.0f;
		fishTransform.position = pos;
		
		bSelect = true;
		
		
		// Update reads nSelectIndex for the fish's resting height, so it must match the index just
		// passed to SetMapData.
		nSelectIndex = index;
		
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
	}
	
	
	public bool NextMap()
	{
		// Returns false and does nothing while the slide-in runs. A running next or prev swap is
		// not blocked; it restarts from the poses set below.
		if(bSelect)
		{
			return false;
		}
		
		// The outgoing card takes the current map's picture and the current card's pose before
		// nSelectIndex advances, so it covers the spot the incoming card is leaving.
		mapInfoPicOther.lowerLeftUV = spMan.PixelCoordToUVCoord(310*(nSelectIndex%3), 370+370*(nSelectIndex/3));
		mapInfoPicOther.clientTransform.position = mapInfoPic.clientTransform.position;
		mapInfoPicOther.clientTransform.rotation = mapInfoPic.clientTransform.rotation;
		mapInfoPicOther.Transform();	
		
		// The incoming card restarts off the left at 52°, and Update brings it to x=10 and 15°.
		mapInfoPic.clientTransform.position = new Vector3(-660.0f, 0.0f, 0.0f);
		mapInfoPic.clientTransform.eulerAngles = new Vector3(0.0f, 0.0f, 52.0f);
		mapInfoPic.Transform();
		
		nSelectIndex++;
		
		// Wraps forward: stepping past MAP_5_OTHERS returns to MAP_1_PERCH.
		if(nSelectIndex > GlobalData.MAP_5_OTHERS)
		{
			nSelectIndex = GlobalData.MAP_1_PERCH;
		}
		
		SetMapData(nSelectIndex);
	
		bSelect = false;
		bPrev = false;
		bOut = false;
		bNext = true;
		
		// Only the two cards' velocities are reset, since the title, bands and fish do not move
		// during a swap.
		velocity00 = 0.0f;
		velocity04 = 0.0f;
		velocity05 = 0.0f;
		velocity06 = 0.0f;
		
		
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
		
		return true;
	}
	
	public bool PrevMap()
	{
		if(bSelect)
		{
			return false;
		}
		
		mapInfoPicOther.lowerLeftUV = spMan.PixelCoordToUVCoord(310*(nSelectIndex%3), 370+370*(nSelectIndex/3));
		mapInfoPicOther.clientTransform.position = mapInfoPic.clientTransform.position;
		mapInfoPicOther.clientTransform.rotation = mapInfoPic.clientTransform.rotation;
		mapInfoPicOther.Transform();	
		
		// The incoming card enters from the right at -15°, and Update moves it toward x=-10 and
		// 12°.
		mapInfoPic.clientTransform.position = new Vector3(660.0f, 0.0f, 0.0f);
		mapInfoPic.clientTransform.eulerAngles = new Vector3(0.0f, 0.0f, -15.0f);
		mapInfoPic.Transform();
		
		nSelectIndex--;
		
		// Wraps backward: stepping below 0 goes to MAP_5_OTHERS.
		if(nSelectIndex < 0)
		{
			nSelectIndex = GlobalData.MAP_5_OTHERS;
		}
		
		SetMapData(nSelectIndex);
		
		bSelect = false;
		bNext = false;
		bOut = false;
		bPrev = true;
		
		
		velocity00 = 0.0f;
		velocity04 = 0.0f;
		velocity05 = 0.0f;
		velocity06 = 0.0f;
		
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
		
		return true;
	}
	
	public bool SelectOut()
	{
		// Refused while any slide-in or swap is running.
		if(bSelect || bNext || bPrev)
		{
			return false;
		}
		
		// With no fish model nothing is on show, so it reports success without starting the
		// slide-out.
		if(fishObject == null)
		{
			return true;
		}

		bSelect = false;
		bNext = false;
		bPrev = false;
		bOut = true;
		
		velocity00 = 0.0f;
		velocity01 = 0.0f;
		velocity02 = 0.0f;
		velocity03 = 0.0f;
		velocity04 = 0.0f;
		velocity05 = 0.0f;
		velocity06 = 0.0f;
		velocity07 = 0.0f;
		
		
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
		
		return true;
	}
	
	public void FishNameClear()
	{
		fishNameTxt.HideAllName();
	}
}
