/*
 * Turns mouse and touch input into three static events (press, hover and release) plus a shared
 * world-space cursorPosition that other code reads. Update polls each frame. Press and Release
 * flip the static isDown flag, so press fires once per hold and release only after a press, while
 * hover fires every frame the pointer is down. Nothing is polled while the time scale is 0.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    public static Vector3 cursorPosition;

    public static InputManager instance;

    public delegate void OnPressHandler();
	public static event OnPressHandler onPress;

    public delegate void OnHoverHandler();
    public static event OnHoverHandler onHover;

    public delegate void OnReleaseHandler();
    public static event OnReleaseHandler onRelease;

    public Camera camera;

    void Start()
    {
        // The first instance to start becomes the shared instance; later ones keep running but are
        // not stored.
        if (instance == null)
        {
            instance = this;
        }

        if (camera == null)
        {
            camera = GetComponent<Camera>();
        }
    }

    public static bool isDown = false;

    public static void Hover()
    {
        if (InputManager.onHover != null)
        InputManager.onHover();
    }

    public static void Release()
    {

        if (isDown)
        {
            isDown = false;

            if (InputManager.onRelease != null)
            InputManager.onRelease();
        }
    }

    public static void Press()
    {
		if (!isDown) 
		{
			isDown = true;
			if (InputManager.onPress != null)
            InputManager.onPress();
		}

    }
	
	void Update ()
    {
        if (Time.timeScale == 0) { return; }

        int touchCount = Input.touchCount;

        if (touchCount >= 1)
        {

            // Each touch overwrites cursorPosition, so with several fingers the last touch's point
            // wins, and isDown lets Press fire only for the first.
            for (int i = 0; i < touchCount; i++)
            {
                Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
                // The ray origin is the screen point placed on the camera's near plane, in world
                // space.
                cursorPosition = ray.origin;

                Press();
                Hover();
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                cursorPosition = ray.origin;

                Press();
                Hover();
            }
            else
            {
                // Release comes only once no touch and no left mouse button remain.
                if (isDown)
                {
                    Release();
                }
            }
        }



	}
}
