/*
 * Invokes one randomly picked UnityEvent from choices, on Start when OnStart is set or whenever
 * Choose is called; an empty array does nothing.
 */
using UnityEngine;

public class ChooseRandom : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent[] choices;
    public bool OnStart;
    private void Start()
    {
        if(OnStart)
        {
            Choose();
        }
    }

    public void Choose()
    {
        if(choices.Length == 0)
        {
            return;
        }

        int choice = Random.Range(0, choices.Length);
        choices[choice].Invoke();
    }
}
