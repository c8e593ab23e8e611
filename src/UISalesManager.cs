using UnityEngine;

/// <summary>
/// The fish sales screen of the harbor; it slides in from the right and back out. It shows how many
/// unlocked fish the net holds and what they fetch, and its button sells them all: each for its
/// size times its price ratio in coins. Locked fish are kept.
/// </summary>
public class UISalesManager : MonoBehaviour {

	public RF_SpriteManager spriteMan;
	public SpriteText spFishCount;
	public SpriteText spPrice;
	public SpriteText spCoins;

	Sprite sellButton;

	bool bMoveIn = false;
	bool bMoveOut = false;
	float velocity;

	int fishCount;
	int price;

	int fingerId;
	bool bTouched = false;

	public bool IsMoveInEnd
	{
		get { return !bMoveIn; }
	}

	public bool IsMoveOutEnd
	{
		get { return !bMoveOut; }
	}

	void Awake()
	{
		GameObject go = new GameObject("SellButton");
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0f, -200f, 0f);
		go.layer = GlobalData.Layer.UI;
		sellButton = spriteMan.AddSprite(go, 232f, 120f, 260, 360, 232, 120, false);
	}

	void Update()
	{
		if(bMoveIn || bMoveOut)
		{
			Vector3 pos = transform.position;
			float target = bMoveIn ? 0f : 750f;

			pos.x = Mathf.SmoothDamp(pos.x, target, ref velocity, 0.2f);

			if(Mathf.Abs(pos.x - target) < 1f)
			{
				pos.x = target;
				bMoveIn = false;
				bMoveOut = false;
			}
			transform.position = pos;
		}
	}

	public void ShowSalesUI()
	{
		Vector3 pos = transform.position;
		pos.x = 750f;
		transform.position = pos;

		velocity = 0;
		bMoveOut = false;
		bMoveIn = true;

		SetSalesInfo();
	}

	/// <summary>
	/// False while it is still sliding in.
	/// </summary>
	public bool HideSalesUI()
	{
		if(bMoveIn)
			return false;

		velocity = 0;
		bMoveOut = true;
		return true;
	}

	void SetSalesInfo()
	{
		price = 0;
		fishCount = Player.Instance().GetUnlockFishCount(ref price);

		spFishCount.Text = "Fish : " + fishCount;
		spPrice.Text = "Price : " + price;
		spCoins.Text = "Coins : " + Player.Instance().Coins;
	}

	void SellFish()
	{
		if(fishCount == 0)
			return;

		Player.Instance().RemoveUnlockFish();
		Player.Instance().Coins += price;
		GlobalData.Instance().fileIO.DataSave();

		SetSalesInfo();
	}

	void TouchBegin(Touch touch)
	{
		if(bTouched || bMoveIn || bMoveOut)
			return;

		fingerId = touch.fingerId;
		bTouched = true;
	}

	void TouchEnded(Touch touch)
	{
		if(!bTouched || fingerId != touch.fingerId)
			return;

		bTouched = false;

		Vector3 touchPos = touch.position;
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

		Vector3 btnPos = sellButton.clientTransform.position;
		if(touchPos.x > btnPos.x - 116f && touchPos.x < btnPos.x + 116f &&
			touchPos.y > btnPos.y - 60f && touchPos.y < btnPos.y + 60f)
		{
			SellFish();
		}
	}
}
