/*
 * The player's avatar sizes its sprite and trigger collider, scores on star pickups, and dies on
 * contact with an enemy. Dying ends the game through the current level, then either raises onDie
 * or, when nothing subscribes, reloads the level.
 */
using UnityEngine;

public class Player : Singleton<Player>
{
    public float offsetX;
    public float offsetY;

    public delegate void onDieHandler();
    public static event onDieHandler onDie;

    public UISprite sprite;
    public int size = 64;

    [HideInInspector]
    public bool isAlive = true;

	// Use this for initialization
	void Start ()
    {
        UpdateSettings();
	}

    public void Die()
    {
        // Guarded so that a second hit or star timeout in the same life does nothing; disabling
        // the collider stops further triggers.
        if (isAlive)
        {
            isAlive = false;
            collider.enabled = false;
            Level.current.GameOver();

            if (onDie != null)
            {
                onDie();
            }
            else
            {
                Level.current.Load();
            }
            
        }
    }

    public void UpdateSettings()
    {
        SetSize(size);
    }

    public void SetSize(int s)
    {
        SphereCollider collider = transform.GetComponent<SphereCollider>();
        // The radius is half the side, so size 100 gives a 50-unit radius that matches a 100 by
        // 100 sprite.
        collider.radius = s / 2f;

        sprite.width = s;
        sprite.height = s;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            Die();
        }
        else if (other.tag == "Star")
        {
            Level.current.AddScore(1);

            Star star = other.GetComponent<Star>();
            // Reset starts the death-star countdown when that mode is on; otherwise it does
            // nothing.
            star.Reset();

            float minDist = 80;
            Vector3 starPos = other.transform.localPosition;
            Vector3 newStarPos = new Vector2(Random.Range(-340, 340), Random.Range(-300, 300));

            // If the new spot lands within 80 units of the old one on both axes, y is rerolled in
            // the other vertical half so the star moves away from where it was taken.
            if (newStarPos.x < (starPos.x + minDist) && newStarPos.x > (starPos.x - minDist) && newStarPos.y < (starPos.y + minDist) && newStarPos.y > (starPos.y - minDist))
            {
                if (starPos.y <= 0)
                {
                    newStarPos = new Vector2(Random.Range(-340, 340), Random.Range(minDist, 300));
                }
                else if (starPos.y >= 0)
                {
                    newStarPos = new Vector2(Random.Range(-340, 340), Random.Range(-minDist, -300));
                }
            }

            other.transform.localPosition = newStarPos;
        }
    }
}
