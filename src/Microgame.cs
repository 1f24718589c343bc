/*
 * Base for the microgames: Win and Lose fire the matching UnityEvent, disable the component so its
 * Update stops, and notify GameManager when one exists.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Microgame : MonoBehaviour
{
    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;

    private bool finished;

    public void Win()
    {
        //the manager blocks input while transitioning, the game plays on
        if(finished || (GameManager.singleton && GameManager.singleton.gameLock))
        {
            return;
        }

        // finished makes the first result final; later Win or Lose calls, and any made while the
        // manager is locked, are ignored.
        finished = true;
        WinEvent.Invoke();
        enabled = false;
        if(GameManager.singleton)
        {
            GameManager.singleton.WinGame();
        }
    }

    public void Lose()
    {
        if (finished || (GameManager.singleton && GameManager.singleton.gameLock))
        {
            return;
        }

        finished = true;
        LoseEvent.Invoke();
        enabled = false;
        if (GameManager.singleton)
        {
            GameManager.singleton.LoseGame();
        }
    }
}
