/*
 * Activates one randomly chosen object from choices, at Start when OnStart is set or on Choose;
 * the others are never deactivated.
 */
using UnityEngine;

public class RandomActive : MonoBehaviour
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

        if (choices[choice])
            choices[choice].gameObject.SetActive(true);
    }
}
