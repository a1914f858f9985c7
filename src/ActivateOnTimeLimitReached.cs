/*
 * Sets a target active to state once the level's time limit is reached and to the opposite
 * otherwise, rechecking when a level loads, ends or hits its limit.
 */
using UnityEngine;

public class ActivateOnTimeLimitReached : MonoBehaviour {

    public GameObject target;
    public bool state;


    void OnEnable()
    {
        Level.onLoaded += UpdateState;
        Level.onGameOver += UpdateState;
        Level.onTimeLimitReached += UpdateState;
    }

    void OnDisable()
    {
        Level.onLoaded -= UpdateState;
        Level.onGameOver -= UpdateState;
        Level.onTimeLimitReached -= UpdateState;
    }

    void UpdateState(Level level)
    {
        print(level.isTimeLimitReached);
        // isTimeLimitReached is false whenever timeLimit is 0 or less, so untimed levels always
        // get !state.
        if (level.isTimeLimitReached)
        {
            target.SetActive(state);
        }
        else
        {
            target.SetActive(!state);
        }
    }
}
