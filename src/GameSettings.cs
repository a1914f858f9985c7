/*
 * In Start, applies the current level's rule set by writing to the enemy manager, star and player
 * singletons, then asks the player and the enemy manager to apply it. Levels are matched by exact
 * name; Classic, Countdown and unknown names keep the defaults already on those objects.
 */
using UnityEngine;

public class GameSettings : Manager<GameSettings>
{
    public bool deathStar = false;
    public float speedOverTime = 0;
    public float speed = 1;
    public int enemyCount = 4;

	// Use this for initialization
	void Start () 
    {
        if (Level.current != null)
        {
            if (Level.current.name == "Classic")
            {
                
            }
            else if (Level.current.name == "Dash")
            {
                // Dash enemies accelerate, with the speed factor climbing from 2 toward 3.5 over
                // about 30 seconds.
                EnemyManager.instance.speedOverTime = 0.5f;
                EnemyManager.instance.speedOverTimeMax = 1.5f;
            }
            else if (Level.current.name == "Countdown")
            {
                
            }
            else if (Level.current.name == "Death Star")
            {
                Star.instance.deathStar = true;
            }
            else if (Level.current.name == "High 5")
            {
                EnemyManager.instance.enemyCount = 5;
            }
            else if (Level.current.name == "Fast")
            {
                EnemyManager.instance.speed = 1.5f;
            }
            else if (Level.current.name == "Big")
            {
                Player.instance.size = 100;
            }
            else if (Level.current.name == "King")
            {
                // King combines the Death Star, Fast and High 5 changes.
                Star.instance.deathStar = true;
                
                EnemyManager.instance.speed = 1.5f;
                EnemyManager.instance.enemyCount = 5;
            }
        }
        else
        {
            // With no current level, this component's own inspector values are used instead, and
            // speedOverTimeMax is left as it is.
            Star.instance.deathStar = this.deathStar;
            EnemyManager.instance.speed = this.speed;
            EnemyManager.instance.speedOverTime = this.speedOverTime;
            EnemyManager.instance.enemyCount = this.enemyCount;
        }
       
        // These calls must come after the writes above, since UpdateSettings reads them.
        Player.instance.UpdateSettings();
        EnemyManager.instance.UpdateSettings();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
