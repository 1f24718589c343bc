/*
 * The plane follows a fixed path over timeLimit seconds, with x linear from minX to maxX and y
 * from landingCurve. A steady constantTorque spins it each frame, a pullUpKey press adds an
 * impulse of pullUpTorque, and lasting the full time wins.
 */
using UnityEngine;

public class PlaneLanding : Microgame
{
    public float timeLimit = 10f;
    private float timer;

    public KeyCode pullUpKey = KeyCode.Space;
    public float pullUpTorque = 5f;
    public float constantTorque = -5f;

    public Rigidbody2D plane;
    public AnimationCurve landingCurve;

    public float minX = -8f;
    public float maxX = 8f;
    public float minY;
    public float maxY;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if(timer > 1f)
        {
            Win();
        }

        // On a press frame, the constant torque is skipped.
        if (Input.GetKeyDown(pullUpKey))
        {
            plane.AddTorque(pullUpTorque, ForceMode2D.Impulse);
        }
        else
        {
            plane.AddTorque(constantTorque);
        }

        plane.MovePosition(new Vector2(Mathf.Lerp(minX, maxX, timer), Mathf.Lerp(minY, maxY, landingCurve.Evaluate(timer))));
    }
}
