using UnityEngine;

/// <summary>
/// Steps through sprite-sheet frames by moving the texture offset.
/// </summary>
public class UVFrameAnimation : MonoBehaviour {
	
    public float scrollSpeed = 0.5f;
    public float startOffsetX = 0.0f;
    public float startOffsetY = 0;
    public float offsetX = 1;
    public float offsetY = 1;
    public int frameX = 1;          // ex, 5x1, 5x2, 5x3 frame is 5(x) is... use 'int frameX;'
    public int frameCount = 1;      // ex, 5x1 frames that all frames is....
    public int startFrame = 0;
	
    private int curFrame = 0;
    private float curTime;
	
	// Use this for initialization
	void Start () {
        renderer.material.mainTextureOffset = new Vector2(startOffsetX, startOffsetY);
        renderer.material.mainTextureScale = new Vector2(offsetX, offsetY);
        curTime = Time.timeSinceLevelLoad;
        curFrame = startFrame;
	}
	
	// Update is called once per frame
	void Update () {
        // Advances one frame every scrollSpeed seconds and wraps at frameCount.
        if (Time.timeSinceLevelLoad - curTime >= scrollSpeed)
        {
            curTime = Time.timeSinceLevelLoad;
            curFrame++;
            if (curFrame >= frameCount)
                curFrame = 0;

            //가로로 5개의 프레임이 있다고 가정했을 때.
            int x = curFrame % frameX; 
            startOffsetX = x * offsetX; 
            int y = curFrame / frameX;
            startOffsetY = y * offsetY;

			renderer.material.mainTextureOffset = new Vector2(startOffsetX, startOffsetY);
		}
	}
}
