/*
 * Arrow keys drive the robot at a constant speed in eight directions. When time runs out it is
 * stopped and the game lost; Win is never called here.
 */
using UnityEngine;

public class MapGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    public float speed = 5f;
    public Rigidbody2D robot;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            robot.velocity = Vector2.zero;
            Lose();
            return;
        }

        // Opposite keys cancel to 0, and normalizing keeps diagonals at speed instead of about
        // 1.41 times it.
        Vector2 direction = new Vector2((Input.GetKey(KeyCode.LeftArrow) ? -1 : 0) + (Input.GetKey(KeyCode.RightArrow) ? 1 : 0), (Input.GetKey(KeyCode.DownArrow) ? -1 : 0) + (Input.GetKey(KeyCode.UpArrow) ? 1 : 0));
        robot.velocity = speed * direction.normalized;
    }
}
