using UnityEngine;

public class SandwichGame : Microgame
{
    public float timeLimit = 10f;
    private float timer;
    public KeyCode leftMovement;
    public KeyCode rightMovement;
    public float moveSpeed;
    public float velocityLerp = 1f;
    private Vector2 currentVelocity;
    public Rigidbody2D plate;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
        // The velocity eases toward the target by deltaTime * velocityLerp per frame, e.g. about
        // 1.7% of the gap at 60 fps with velocityLerp 1.
        currentVelocity = Vector2.zero;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1)
        {
            // Lasting until the time limit is the win condition.
            Win();
        }

        // get target velocity
        Vector2 direction = new Vector2(-(Input.GetKey(leftMovement) ? 1 : 0) + (Input.GetKey(rightMovement) ? 1 : 0), 0) * moveSpeed;

        // lerp this velocity to the target velocity
        currentVelocity = Vector2.Lerp(currentVelocity, direction, Time.deltaTime * velocityLerp);

        
        // y is pinned to 0 each frame, so the plate only moves on x.
        Vector2 position = new Vector2(plate.position.x, 0);

        // move the plate by the current velocity
        plate.MovePosition(position + currentVelocity * Time.deltaTime);
    }
}
