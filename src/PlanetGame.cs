using UnityEngine;

public class PlanetGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    public float initialTorque = 5f;
    public float forceAmount = 1f;

    public Rigidbody2D robot;

    // Start is called before the first frame update
    void Start()
    {
        //add a rotation torque to the robot
        robot.AddTorque(initialTorque);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            Lose();
        }

        //get movement input, apply force to rigidbody in that direction
        Vector2 direction = new Vector2((Input.GetKey(KeyCode.LeftArrow) ? -1 : 0) + (Input.GetKey(KeyCode.RightArrow) ? 1 : 0), (Input.GetKey(KeyCode.DownArrow) ? -1 : 0) + (Input.GetKey(KeyCode.UpArrow) ? 1 : 0));
        // Diagonal input is not normalised, so it pushes about 1.41 times harder. The force is
        // added every frame.
        robot.AddForce(forceAmount * direction);
    }
}
