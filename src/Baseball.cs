/*
 * A timed race: the ball slides from start to stop over timeLimit seconds, while each Space press
 * moves the robot along the same path by distancePerPress. The robot reaching the end wins, and
 * the timer passing 1 loses.
 */
using UnityEngine;

public class Baseball : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    public Transform startPosition;
    public Transform stopPosition;
    public Transform ball;
    public Transform robot;

    public SpriteRenderer robotSprite;
    public Sprite[] robotSprites;
    private int currentSpriteIndex;

    private float currentDistance;
    public float distancePerPress;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // timer is a 0..1 fraction of the limit, so with timeLimit 5 and a 0.02 s frame it grows
        // by 0.004 each frame.
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            Lose();
        }

        ball.position = Vector3.Lerp(startPosition.position, stopPosition.position, timer);
        
        if(Input.GetKeyDown(KeyCode.Space))
        {
            currentDistance += distancePerPress;
            IncrementSprite();

            robot.position = Vector3.Lerp(startPosition.position, stopPosition.position, currentDistance);
        }

        if(currentDistance >= 1f)
        {
            Win();
        }
    }

    private void IncrementSprite()
    {
        currentSpriteIndex = (currentSpriteIndex + 1) % robotSprites.Length;
        robotSprite.sprite = robotSprites[currentSpriteIndex];
    }
}
