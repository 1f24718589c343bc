/*
 * Each HitKey press made off cooldown swings the hammer and drives the nail one step, while the
 * finger wanders along a curve from a random start point. HitsNeeded hits win, a hit while the
 * finger is in danger loses, and the time limit passing loses. The cooldown timer both gates input
 * and poses the hammer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MaintainGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;
    public int HitsNeeded = 2;
    private int currentHits;
    public KeyCode HitKey = KeyCode.Space;
    public float hitCooldown;
    private float hitCooldownTimer;
    public float fingerDangerDistance = 0.75f;

    public Transform Nail;
    public Transform NailUpPosition;
    public Transform NailDownPosition;
    public Transform hammer;
    public Transform hammerUpPosition;
    public Transform hammerDownPosition;
    public AnimationCurve hammerPositionCurve;
    public AudioSource hammerSound;
    public Transform finger;
    public Transform fingerSafePosition;
    public Transform fingerInDangerPosition;
    public AnimationCurve fingerPositionCurve;

    private float fingerPositionOffset;
    private bool fingerInDanger; // is the finger currently at a position where the hammer is touching it?

    // Start is called before the first frame update
    void Start()
    {
        fingerPositionOffset = Random.value;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            Lose();
        }

        CalculateFingerPosition();

        //tick down cooldown
        if (hitCooldownTimer > 0f)
        {
            // hitCooldownTimer is a fraction, not seconds: it runs from 1 down past 0 over
            // hitCooldown seconds, so with 0.5 it halves in 0.25 s.
            hitCooldownTimer -= Time.deltaTime / hitCooldown;
        }
        else // if not on cooldown
        {
            if (Input.GetKeyDown(HitKey))
            {
                Hit();
            }
        }

        //hammer position animation
        CalculateHammerPosition();
    }

    public void CalculateFingerPosition()
    {
        float factor = fingerPositionCurve.Evaluate(timer + fingerPositionOffset);
        finger.position = Vector3.Lerp(fingerSafePosition.position, fingerInDangerPosition.position, factor);
        // With the default 0.75, a curve factor of 0.8 puts the finger in danger, and 0.7 does
        // not.
        fingerInDanger = factor > fingerDangerDistance;
    }

    public void CalculateHammerPosition()
    {
        float factor = hammerPositionCurve.Evaluate(hitCooldownTimer);
        hammer.position = Vector3.Lerp(hammerUpPosition.position, hammerDownPosition.position, factor);
        hammer.rotation = Quaternion.Lerp(hammerUpPosition.rotation, hammerDownPosition.rotation, factor);
    }

    public void CalculateNailPosition()
    {
        // The cast avoids integer division: 1 of 2 hits gives 0.5 rather than 0.
        float factor = (float)currentHits / HitsNeeded; //make sure we're in float land
        Nail.position = Vector3.Lerp(NailUpPosition.position, NailDownPosition.position, factor);
    }

    public void Hit()
    {
        hammerSound.Play();

        // This reads the old timer; Update recomputes the pose with the reset timer later in the
        // same frame.
        CalculateHammerPosition();
        hitCooldownTimer = 1f;

        currentHits++;

        CalculateNailPosition();

        // The hit counts and moves the nail before this check, and a loss here wins over a hit
        // that would have completed the nail.
        if(fingerInDanger)
        {
            Lose();
            return;
        }

        if(currentHits >= HitsNeeded)
        {
            Win();
        }
    }
}
