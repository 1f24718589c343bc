/*
 * Moves this object to the position and rotation of one random transform in choices, at Start when
 * OnStart is set or on Choose; an empty array leaves it in place.
 */
using UnityEngine;

public class RandomPosition : MonoBehaviour
{
    public Transform[] choices;
    public bool OnStart;
    private void Start()
    {
        if (OnStart)
        {
            Choose();
        }
    }

    public void Choose()
    {
        if (choices.Length == 0)
        {
            return;
        }

        int choice = Random.Range(0, choices.Length);
        transform.position = choices[choice].position;
        transform.rotation = choices[choice].rotation;
    }
}
