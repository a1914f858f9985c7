/*
 * Pushes level settings to the enemies: the shared acceleration values, how many enemies are
 * active, and a speed multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : Singleton<EnemyManager> 
{
    public float speedOverTime;
    public float speedOverTimeMax;
    public float speed = 1;
    public int enemyCount = 4;

    public List<Enemy> enemies = new List<Enemy>();
	
    public void UpdateSettings()
    {
        Enemy.speedOverTime = speedOverTime;
        Enemy.speedOverTimeMax = speedOverTimeMax;

        int i = 1;
        foreach (Enemy enemy in enemies)
        {
            // The first enemyCount entries in list order stay active; the rest are turned off.
            if (i <= enemyCount)
            {
                enemy.gameObject.SetActive(true);
            }
            else
            {
                enemy.gameObject.SetActive(false);

            }

            // This multiplies rather than sets, and also applies to inactive enemies, so two calls
            // with speed 1.5 leave 2.25 times the starting speed.
            enemy.speedX = enemy.speedX * speed;
            enemy.speedY = enemy.speedY * speed;
            i++;
        }

    }
}
