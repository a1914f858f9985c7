/*
 * Moves an enemy sprite each frame while the level plays, bouncing it off a 740 by 660 box centred
 * on the local origin, shrunk by half the sprite's size, and speeding it up over time.
 */
using UnityEngine;

public class Enemy : MonoBehaviour 
{	
    /// <summary>
    /// These are shared by all enemies and set through EnemyManager.UpdateSettings.
    /// </summary>
    public static float speedOverTimeMax = 1.5f;
    public static float speedOverTime;

    public UISprite sprite;
	public float speedX = -1;
    public float speedY = 1;
	
    private float t = 0.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Level.current.isPlaying)
        {
            if (t < speedOverTimeMax && t > -speedOverTimeMax)
            {
                // With speedOverTime 0.5, t grows by 0.05 a second and stops rising once it
                // reaches 1.5, about 30 s in, so the speed factor 2 + t goes from 2 to about 3.5.
                t += Time.deltaTime * (speedOverTime * 0.1f);
            }

            float w = 370;
            float h = 330;
			float padding = 5;
			
            float height = sprite.height;
            float width = sprite.width;

            float y1 = (h - (height / 2));
            float y2 = (-h + (height / 2));

            float x1 = (-w + (width / 2));
            float x2 = (w - (width / 2));

            // On crossing an edge, the speed on that axis flips and the enemy is placed 5 units
            // inside, so the edge test does not fire again at once.
            if (transform.localPosition.y < y2)
            {
                speedY = speedY * -1;

                transform.SetLocalY(y2 + padding);
            }

            if (transform.localPosition.y > y1)
            {
                speedY = speedY * -1;

                transform.SetLocalY(y1 - padding);
            }

            if (transform.localPosition.x < x1)
            {
                speedX = speedX * -1;

                transform.SetLocalX(x1 + padding);
            }

            if (transform.localPosition.x > x2)
            {
                speedX = speedX * -1;

                transform.SetLocalX(x2 - padding);
            }

            Vector3 v = new Vector3(speedX * (2 + t), speedY * (2 + t), transform.localPosition.z);
            transform.Translate(v * Time.deltaTime, Space.World);
        }
	}
}
