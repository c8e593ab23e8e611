/*
 * Drives a vertical stack of menu buttons that slide in from the right edge and slide back out
 * again. CreateButton builds or reuses the back sprites and rebuilds the label sprites for a given
 * type: type 2 uses two buttons and every other type uses four. MoveButton and MoveOut only set
 * flags and reset timing. Update then moves the backs each frame with SmoothDamp, starting each
 * button 0.1 s after the one above it. When a slide-out finishes, Update calls DeleteButton
 * itself, which hides the backs and frees the labels, so CreateButton must run again before the
 * next slide-in or ButtonSelect.
 */
using UnityEngine;

public class UIMenuButton : MonoBehaviour
{
    public RF_SpriteManager spriteMan;
    public enum _ButtonState { BTN_INVENTORY = 0 }

    /// <summary>
    /// Four back sprites, created on the first CreateButton and reused by every later call.
    /// </summary>
    Sprite[] buttonBack;
    /// <summary>
    /// Label sprites, one per active button. Each CreateButton call rebuilds them and DeleteButton
    /// sets the array to null.
    /// </summary>
    Sprite[] buttonText;

    int buttonType;
    /// <summary>
    /// 2 for type 2 and 4 otherwise. It bounds every loop over the labels and the index check in
    /// ButtonSelect.
    /// </summary>
    int buttonCount;

    /// <summary>
    /// Set after the first CreateButton so that later calls reuse the back sprites instead of
    /// adding new ones.
    /// </summary>
    bool bCreate;

    /// <summary>
    /// Slide-in and slide-out flags. MoveButton and MoveOut each set one and clear the other, so
    /// Update runs at most one of its two branches.
    /// </summary>
    bool bMove;
    bool bMoveOut;

    /// <summary>
    /// SmoothDamp velocity for each button, carried between frames by ref. There are four slots
    /// because at most four buttons move.
    /// </summary>
    float[] velocity;
    /// <summary>
    /// Time the current slide started. A value of 0 means not yet started, and Update stamps
    /// Time.time on its first frame so the stagger counts from that frame.
    /// </summary>
    float moveStartTime;
    float freeVelocity;

    /// <summary>
    /// True whenever no slide-out is running, including before any slide-out has been requested.
    /// </summary>
    public bool MoveOutEnd
    {
        get { return !bMoveOut; }
    }
    /// <summary>
    /// True whenever no slide-in is running, including before any slide-in has been requested.
    /// </summary>
    public bool MoveInEnd
    {
        get { return !bMove; }
    }

    void Awake()
    {
        // Allocated in Awake so MoveButton and MoveOut can clear it even before CreateButton has
        // run.
        velocity = new float[4];
    }
    void Start()
    {
    }

    void Update()
    {
        if (bMove)
        {
            if (moveStartTime == 0) moveStartTime = Time.time;

            Vector3 tempPos = buttonBack[0].clientTransform.position;
            // Button 0 eases toward x 0 with a 0.2 s smoothing time. Buttons 1 and 3 aim for -1
            // instead.
            tempPos.x = Mathf.SmoothDamp(tempPos.x, 0, ref velocity[0], 0.2f);
            buttonBack[0].clientTransform.position = tempPos;
            buttonBack[0].Transform();

            // The label is parented to the back's transform, so no position is written for it
            // here.
            buttonText[0].Transform();

            // Each later button waits 0.1 s longer: button 1 starts after 0.1 s, button 2 after
            // 0.2 s and button 3 after 0.3 s.
            if (Time.time - moveStartTime > 0.1f)
            {
                tempPos = buttonBack[1].clientTransform.position;
                tempPos.x = Mathf.SmoothDamp(tempPos.x, -1, ref velocity[1], 0.2f);
                buttonBack[1].clientTransform.position = tempPos;
                buttonBack[1].Transform();
                buttonText[1].Transform();
            }

            // Types 0 and 1 move four buttons; type 2 stops after button 1.
            if (buttonType < 2)
            {
                if (Time.time - moveStartTime > 0.2f)
                {
                    tempPos = buttonBack[2].clientTransform.position;
                    tempPos.x = Mathf.SmoothDamp(tempPos.x, 0, ref velocity[2], 0.2f);
                    buttonBack[2].clientTransform.position = tempPos;
                    buttonBack[2].Transform();
                    buttonText[2].Transform();
                }
                if (Time.time - moveStartTime > 0.3f)
                {
                    tempPos = buttonBack[3].clientTransform.position;
                    tempPos.x = Mathf.SmoothDamp(tempPos.x, -1, ref velocity[3], 0.2f);
                    buttonBack[3].clientTransform.position = tempPos;
                    buttonBack[3].Transform();
                    buttonText[3].Transform();
                }
                // The slide ends when the last button drops below x 0, which only a button heading
                // for -1 can reach. That is why the last button of each layout targets -1.
                if (buttonBack[3].clientTransform.position.x < 0)
                {
                    bMove = false;
                }
            }
            else
            {
                if (buttonBack[1].clientTransform.position.x < 0)
                {
                    bMove = false;
                }
            }
        }
        else if (bMoveOut)
        {
            if (moveStartTime == 0) moveStartTime = Time.time;

            Vector3 tempPos = buttonBack[0].clientTransform.position;
            // Slide-out sends every button back to x 640, where CreateButton places them, using
            // the same 0.1 s stagger.
            tempPos.x = Mathf.SmoothDamp(tempPos.x, 640, ref velocity[0], 0.2f);
            buttonBack[0].clientTransform.position = tempPos;
            buttonBack[0].Transform();

            buttonText[0].Transform();

            if (Time.time - moveStartTime > 0.1f)
            {
                tempPos = buttonBack[1].clientTransform.position;
                tempPos.x = Mathf.SmoothDamp(tempPos.x, 640, ref velocity[1], 0.2f);
                buttonBack[1].clientTransform.position = tempPos;
                buttonBack[1].Transform();
                buttonText[1].Transform();
            }

            if (buttonType < 2)
            {
                if (Time.time - moveStartTime > 0.2f)
                {
                    tempPos = buttonBack[2].clientTransform.position;
                    tempPos.x = Mathf.SmoothDamp(tempPos.x, 640, ref velocity[2], 0.2f);
                    buttonBack[2].clientTransform.position = tempPos;
                    buttonBack[2].Transform();
                    buttonText[2].Transform();
                }
                if (Time.time - moveStartTime > 0.3f)
                {
                    tempPos = buttonBack[3].clientTransform.position;
                    tempPos.x = Mathf.SmoothDamp(tempPos.x, 640, ref velocity[3], 0.2f);
                    buttonBack[3].clientTransform.position = tempPos;
                    buttonBack[3].Transform();
                    buttonText[3].Transform();
                }
                // SmoothDamp only closes in on 640 slowly, so 639 serves as the finish line. The
                // backs are then hidden and their labels freed.
                if (buttonBack[3].clientTransform.position.x > 639)
                {
                    bMoveOut = false;
                    DeleteButton();
                }
            }
            else
            {
                if (buttonBack[1].clientTransform.position.x > 639)
                {
                    bMoveOut = false;
                    DeleteButton();
                }
            }
        }
    }

    /// <summary>
    /// Sets the button count from the type, makes the backs visible (building them on first use)
    /// and creates fresh labels for that type. It leaves the stack off-screen; MoveButton starts
    /// the slide-in.
    /// </summary>
    public void CreateButton(int type)
    {
        buttonType = type;
        if(type == 2)
            buttonCount = 2;
        else	buttonCount = 4;

        // On reuse the backs are not moved. After a completed slide-out they sit just past x 639,
        // so the next slide-in starts from the right edge.
        if (bCreate)
        {
            for (int i = 0; i < buttonCount; i++)
            {
                buttonBack[i].hidden = false;
            }
        }
        else
        {
            buttonBack = new Sprite[4];

            GameObject temp;

            temp = new GameObject("button0");
            // Backs start at x 640, where slide-out also ends, spaced 150 units apart from y 250
            // down to -200.
            temp.transform.position = new Vector3(640, 250, 0);
            temp.transform.parent = transform;
            temp.layer = GlobalData.Layer.UI;
            buttonBack[0] = spriteMan.AddSprite(temp, 363, 126, 519, 398, 363, 126, false);

            temp = new GameObject("button1");
            temp.transform.position = new Vector3(640, 100, 0);
            temp.transform.parent = transform;
            temp.layer = GlobalData.Layer.UI;
            buttonBack[1] = spriteMan.AddSprite(temp, 363, 126, 519, 398, 363, 126, false);

            temp = new GameObject("button2");
            temp.transform.position = new Vector3(640, -50, 0);
            temp.transform.parent = transform;
            temp.layer = GlobalData.Layer.UI;
            buttonBack[2] = spriteMan.AddSprite(temp, 363, 126, 519, 398, 363, 126, false);

            temp = new GameObject("button3");
            temp.transform.position = new Vector3(640, -200, 0);
            temp.transform.parent = transform;
            temp.layer = GlobalData.Layer.UI;
            buttonBack[3] = spriteMan.AddSprite(temp, 363, 126, 519, 398, 363, 126, false);

            // With two buttons the lower pair still exist but stay hidden.
            if (buttonType == 2)
            {
                buttonBack[2].hidden = true;
                buttonBack[3].hidden = true;
            }
        }

        // Labels are rebuilt on every call and sized to the button count; DeleteButton frees the
        // previous set.
        buttonText = new Sprite[buttonCount];
        if (buttonType == 0)
        {
            GameObject temp;

            temp = new GameObject("buttonText0");
            temp.transform.position = new Vector3(640, 250, -10);
            // Each label is parented to its back so it slides and scales with it. Type 0 labels
            // use z -10, while types 1 and 2 use z 0.
            temp.transform.parent = buttonBack[0].clientTransform;
            temp.layer = GlobalData.Layer.UI;
            buttonText[0] = spriteMan.AddSprite(temp, 166, 42, 0, 1020, 166, 42, false);

            temp = new GameObject("buttonText1");
            temp.transform.position = new Vector3(640, 100, -10);
            temp.transform.parent = buttonBack[1].clientTransform;
            temp.layer = GlobalData.Layer.UI;
            buttonText[1] = spriteMan.AddSprite(temp, 236, 42, 169, 1020, 236, 42, false);

            temp = new GameObject("buttonText2");
            temp.transform.position = new Vector3(640, -50, -10);
            temp.transform.parent = buttonBack[2].clientTransform;
            temp.layer = GlobalData.Layer.UI;
            buttonText[2] = spriteMan.AddSprite(temp, 197, 42, 409, 1020, 197, 42, false);

            temp = new GameObject("buttonText3");
            temp.transform.position = new Vector3(640, -200, -10);
            temp.transform.parent = buttonBack[3].clientTransform;
            temp.layer = GlobalData.Layer.UI;
            buttonText[3] = spriteMan.AddSprite(temp, 290, 42, 614, 1020, 290, 42, false);
        }
        else if (buttonType == 1)
        {
			GameObject temp;
			
			temp = new GameObject("buttonText0");
			temp.transform.position = new Vector3(640, 250, 0);
			temp.transform.parent = buttonBack[0].clientTransform;
			temp.layer = GlobalData.Layer.UI;
			buttonText[0] = spriteMan.AddSprite(temp, 280, 44, 512, 844, 280, 44, false);
			
			temp = new GameObject("buttonText1");
			temp.transform.position = new Vector3(640, 100, 0);
			temp.transform.parent = buttonBack[1].clientTransform;
			temp.layer = GlobalData.Layer.UI;
			buttonText[1] = spriteMan.AddSprite(temp, 103, 50, 906, 1025, 103, 50, false);
			
			temp = new GameObject("buttonText2");
			temp.transform.position = new Vector3(640, -50, 0);
			temp.transform.parent = buttonBack[2].clientTransform;
			temp.layer = GlobalData.Layer.UI;
			buttonText[2] = spriteMan.AddSprite(temp, 102, 50, 0, 527, 102, 50, false);
			
			temp = new GameObject("buttonText3");
			temp.transform.position = new Vector3(640, -200, 0);
			temp.transform.parent = buttonBack[3].clientTransform;
			temp.layer = GlobalData.Layer.UI;
			buttonText[3] = spriteMan.AddSprite(temp, 149, 50, 102, 527, 149, 50, false);
        }
        else
        {
            GameObject temp;

            temp = new GameObject("buttonText0");
			temp.transform.position = new Vector3(640, 250, 0);
			temp.transform.parent = buttonBack[0].clientTransform;
			temp.layer = GlobalData.Layer.UI;
			buttonText[0] = spriteMan.AddSprite(temp, 240, 40, 0, 108, 240, 40, false);
			
			temp = new GameObject("buttonText1");
			temp.transform.position = new Vector3(640, 100, 0);
			temp.transform.parent = buttonBack[1].clientTransform;
			temp.layer = GlobalData.Layer.UI;
			buttonText[1] = spriteMan.AddSprite(temp, 140, 40, 240, 108, 140, 40, false);
        }

        bCreate = true;
        // Moves the sprite manager's object to z 5 while buttons exist. DeleteButton puts it back
        // at the origin.
        spriteMan.gameObject.transform.position = new Vector3(0, 0, 5);
    }
    /// <summary>
    /// Hides the backs, which are kept for reuse, and destroys the label objects and their sprites.
    /// Update calls this when a slide-out finishes. Afterwards buttonText is null, so ButtonSelect
    /// needs a fresh CreateButton first.
    /// </summary>
    public void DeleteButton()
    {
        for (int i = 0; i < buttonCount; i++)
        {
            buttonBack[i].hidden = true;
        }

        for (int i = 0; i < buttonCount; i++)
        {
            Destroy(buttonText[i].client);
            spriteMan.RemoveSprite(buttonText[i]);
        }
        buttonText = null;

        spriteMan.gameObject.transform.position = Vector3.zero;
    }
    /// <summary>
    /// This restarts the slide-in from wherever the buttons are now, and drops a slide-out still
    /// running. Clearing the velocities stops SmoothDamp carrying momentum over from an earlier slide.
    /// </summary>
    public void MoveButton()
    {
        bMove = true;
        bMoveOut = false;
        moveStartTime = 0;
        velocity[0] = 0;
        velocity[1] = 0;
        velocity[2] = 0;
        velocity[3] = 0;
    }
    /// <summary>
    /// Mirror of MoveButton. It starts the slide-out from the current positions, cancels any
    /// slide-in and clears the velocities.
    /// </summary>
    public void MoveOut()
    {
        bMoveOut = true;
        bMove = false;
        moveStartTime = 0;
        velocity[0] = 0;
        velocity[1] = 0;
        velocity[2] = 0;
        velocity[3] = 0;
    }

    /// <summary>
    /// Highlights a button by scaling its back to 1.2; the label, as a child, scales with it.
    /// Indexes at or past buttonCount are ignored, for example index 2 while type 2 is active.
    /// </summary>
    public void ButtonSelect(int index, bool on)
    {
        if (buttonCount <= index)
            return;

        if (on)
        {
            buttonBack[index].clientTransform.localScale = Vector3.one * 1.2f;
        }
        else
        {
            buttonBack[index].clientTransform.localScale = Vector3.one;
        }
        buttonBack[index].Transform();
        buttonText[index].Transform();
    }
}
