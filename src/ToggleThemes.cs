/*
 * When the leaderboard reports a new best score, this flashes through the attached ThemeManager's
 * themes, skipping Night and Black, for several loops. It then restores the theme that was active
 * before.
 */
using UnityEngine;
using System.Collections;

public class ToggleThemes : MonoBehaviour {
	public int loops = 2;
	public float speed = 0.15f;

	void OnEnable(){
		Leaderboard.onBestScoreUpdate += OnBestScoreUpdate;
	}
	
	void OnDisable(){
		Leaderboard.onBestScoreUpdate -= OnBestScoreUpdate;	
	}

	void OnBestScoreUpdate(Leaderboard leaderboard){
		float time = 0;
		ThemeManager themeManager = this.GetComponent<ThemeManager>();
		// This is captured before any coroutine runs, so the restore step gets the pre-flash
		// theme.
		Theme currentTheme = Theme.current;
		for(int i = 1; i <= loops; i++){

			foreach(Theme theme in themeManager.themes){
				if(theme.name != "Night" && theme.name != "Black"){

					// All coroutines start now but wait longer each time; with loops 2, speed 0.15
					// and three eligible themes, switches fall at 0 to 0.75 s and the restore at
					// 0.9 s.
					StartCoroutine(SetTheme(theme, time));
					time += speed;
				}
			}
		}

		StartCoroutine(SetTheme(currentTheme, time));

	}

	IEnumerator SetTheme(Theme theme, float waitTime){
		yield return new WaitForSeconds(waitTime);
		ThemeManager.SetTheme(theme);
	}

	void ToggleTheme(){
		ThemeManager.Toggle();
	}


}
