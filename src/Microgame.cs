using UnityEngine;
using UnityEngine.Events;

public abstract class Microgame : MonoBehaviour
{
    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;

    private bool finished;

    public void Win()
    {
        if(finished)
        {
            return;
        }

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
        if (finished)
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
