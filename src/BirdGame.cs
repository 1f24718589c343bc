/*
 * Flap game where the bird gets one sideways push at start and each flapKey press adds an upward
 * force and shows flapSprite for flapDuration seconds; reaching the time limit calls Lose, and Win
 * is never called here.
 */
using UnityEngine;

public class BirdGame : Microgame
{
    public float timeLimit = 10f;
    private float timer;

    public float initialXForce = 1f;

    public float flapForce = 5f;
    public Rigidbody2D bird;

    public float flapDuration = 0.5f;
    private float flapTimer;

    public KeyCode flapKey = KeyCode.Space;

    public SpriteRenderer birdSprite;
    public Sprite normalSprite;
    public Sprite flapSprite;

    //method runs at the beginning of the game
    private void Start()
    {
        timer = 0f;

        bird.AddForce(Vector2.right * initialXForce);
    }

    // Update is called once per frame
    void Update()
    {
        if(flapTimer > 0)
        {
            flapTimer -= Time.deltaTime;
            birdSprite.sprite = flapSprite;
        }
        else
        {
            birdSprite.sprite = normalSprite;
        }

        timer += Time.deltaTime * 1f / timeLimit;
        // Win and Lose in Microgame clear enabled, so once the game has ended this check reports
        // no loss.
        if(timer > 1 && enabled)
        {
            Lose();
        }

        if (Input.GetKeyDown(flapKey))
        {
            bird.AddForce(Vector2.up * flapForce);
            flapTimer = flapDuration;
        }
    }
}
