/*
 * Fires the events set for the GameManager's current difficulty: 0 is easy, 1 is medium, and 2 or
 * above is hard; without a GameManager, only defaultEvent runs.
 */
using UnityEngine;

public class DifficultyEvents : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent defaultEvent;

    public UnityEngine.Events.UnityEvent easyEvents;
    public UnityEngine.Events.UnityEvent mediumEvents;
    public UnityEngine.Events.UnityEvent hardEvents;

    public bool triggerOnStart = true;

    private void Start()
    {
        if(triggerOnStart)
        {
            Trigger();
        }
    }

    public void Trigger()
    {
        // A difficulty of -1, the manager's starting value, matches none of these branches, so
        // nothing fires.
        if(GameManager.singleton)
        {
            if (GameManager.singleton.currentDifficulty == 0)
            {
                easyEvents.Invoke();
            }
            if (GameManager.singleton.currentDifficulty == 1)
            {
                mediumEvents.Invoke();
            }
            if (GameManager.singleton.currentDifficulty >= 2)
            {
                hardEvents.Invoke();
            }
        }
        else
        {
            defaultEvent.Invoke();
        }
    }
}
