/*
 * Drags a game object with the finger through OnPress and OnDrag events from UICamera and keeps it
 * inside the play area. A press stores the offset between the object and the touch point, and
 * starts play if the level is idle. Each drag then places the object at that offset plus the touch
 * point divided by multiplier, and flips its facing after a run of drags in one direction. Update
 * clamps the object to the area and refreshes the offset on any clamped axis.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour {

    public GameObject obj;
    public UISprite sprite;

    private Vector3 pressTouchPosition;
    private Vector2 offsetPos;

    public float multiplier = 0.8f;

    private int dragLeftCount = 0;
    private int dragRightCount = 0;

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            pressTouchPosition = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin;

            // Dividing by multiplier scales finger movement: with 0.8, moving the finger 1 unit
            // moves the object 1.25 units.
            offsetPos = new Vector2(
                obj.transform.position.x - pressTouchPosition.x / multiplier,
                obj.transform.position.y - pressTouchPosition.y / multiplier);

            if (!Level.current.isPlaying)
            {
                Level.current.Play();
            }
        }
    }

    void OnDrag()
    {
        if (Level.current.isPlaying)
        {
            Vector3 oldPos = obj.transform.position;
            Vector3 v = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin;
            Vector3 newPos = new Vector2(offsetPos.x + v.x / multiplier, offsetPos.y + v.y / multiplier);

            // Equal x counts as a right drag. The facing changes only after more than 7 drag
            // events in a row the same way, that is on the eighth, so short wobbles don't flip it.
            if (oldPos.x > newPos.x) // Drag Left
            {
                dragLeftCount++;
                dragRightCount = 0;

                if (dragLeftCount > 7)
                {
                    obj.transform.SetLocalScaleX(-1);
                }
            }
            else // Drag Right
            {
                dragLeftCount = 0;
                dragRightCount++;

                if (dragRightCount > 7)
                {
                    obj.transform.SetLocalScaleX(1);
                }
            }

            obj.transform.position = newPos;
        }
    }

    /// <summary>
    /// Re-bases the vertical offset on the current touch, so the next drag continues from the
    /// clamped spot instead of jumping back past the edge.
    /// </summary>
    private void UpdateOffsetY()
    {
        pressTouchPosition = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin;

        offsetPos = new Vector2(
            offsetPos.x,
            obj.transform.position.y - pressTouchPosition.y / multiplier);
    }

    private void UpdateOffsetX()
    {
        pressTouchPosition = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin;

        offsetPos = new Vector2(
            obj.transform.position.x - pressTouchPosition.x / multiplier,
            offsetPos.y);
    }

    void Update()
    {
        // The bounds are the 740 by 660 area less half the sprite; with a 64-pixel tall sprite,
        // top is 330 - 32 = 298. The object is set 1 unit inside, so the same test does not fire
        // again.
        int top = 330 - sprite.height / 2;
        int bottom = -330 + sprite.height / 2;
        int left = -370 + sprite.width / 2;
        int right = 370 - sprite.width / 2;

        if (obj.transform.localPosition.y < bottom)
        {
            obj.transform.SetLocalY(bottom+1);

            UpdateOffsetY();
        }

        if (obj.transform.localPosition.y > top)
        {
            obj.transform.SetLocalY(top-1);
            
            UpdateOffsetY();
        }

        if (obj.transform.localPosition.x < left)
        {
            obj.transform.SetLocalX(left+1);
            
            UpdateOffsetX();
        }

        if (obj.transform.localPosition.x > right)
        {
            obj.transform.SetLocalX(right-1);
            
            UpdateOffsetX();
        }
    }
}
