/*
 * The hand lowers onto the bone over startMoveTime seconds, and the dog turns bad at a random
 * biteTime. Space at or after biteTime starts the success escape and a Win. Space before it starts
 * the failure escape and a Lose. No press within timingInterval seconds of biteTime triggers the
 * bite and a Lose. Both escapes raise the hand before reporting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DogGame : Microgame
{
    public float minTime = 3f;
    public float maxTime = 7f;
    private float timer;
    private float biteTime;
    public float startMoveTime = 1f;
    public float timingInterval = 1f;
    public float escapeSpeed = 0.5f;

    public Transform hand;
    public Transform handStart;
    public Transform handEnd;
    public Transform bone;

    public UnityEngine.Events.UnityEvent handBiteEvent;

    public Transform goodDog;
    public Transform badDog;

    public AudioSource escapeSound;

    private bool escaping; // is the dog currently escaping?

    // Start is called before the first frame update
    void Start()
    {
        // If this lands below startMoveTime, the dog is already bad on the first frame that input
        // is allowed.
        biteTime = Random.Range(minTime, maxTime);
    }

    // Update is called once per frame
    void Update()
    {
        // escaping is set before either coroutine starts, so Update stops moving the hand and
        // reading keys while the hand is raised.
        if(escaping)
        {
            return;
        }

        timer += Time.deltaTime;
        // Lerp clamps timer / startMoveTime above 1, so the hand then rests at handEnd.
        hand.transform.position = Vector3.Lerp(handStart.position, handEnd.position, timer / startMoveTime);

        if(timer / startMoveTime < 1f) // dont allow timing if hand isnt fully down
        {
            return;
        }

        bool timedTime = timer >= biteTime;
        goodDog.gameObject.SetActive(!timedTime);
        badDog.gameObject.SetActive(timedTime);

        if(Input.GetKeyDown(KeyCode.Space))
        {
            escaping = true;
            if(timedTime)
            {
                StartCoroutine(EscapeSuccess());
                return;
            }
            else
            {
                StartCoroutine(EscapeFailure());
                return;
            }
        }
        else if(timer > biteTime + timingInterval)
        {
            // Example: with biteTime 4 and timingInterval 1, the bite fires on the first frame
            // where timer exceeds 5.
            handBiteEvent.Invoke();
            Lose();
        }
    }

    IEnumerator EscapeFailure()
    {
        escapeSound.Play();

        float t = 1f;
        while(t > 0)
        {
            // t falls from 1 to 0 over escapeSpeed seconds, lifting the hand back to handStart;
            // the result is reported only after the loop ends.
            t -= Time.deltaTime / escapeSpeed;
            hand.transform.position = Vector3.Lerp(handStart.position, handEnd.position, t);

            yield return null;
        }

        Lose();
    }

    IEnumerator EscapeSuccess()
    {
        escapeSound.Play();
        bone.gameObject.SetActive(false);
        badDog.gameObject.SetActive(false);
        goodDog.gameObject.SetActive(true);

        float t = 1f;
        while(t > 0)
        {
            t -= Time.deltaTime / escapeSpeed;
            hand.transform.position = Vector3.Lerp(handStart.position, handEnd.position, t);

            yield return null;
        }

        Win();
    }
}
