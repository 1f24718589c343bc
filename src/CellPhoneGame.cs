/*
 * The phone drifts and tilts along three animation curves, each read at timer plus its own random
 * offset, so every round traces a different path. Clicking the object named homeButton wins, and
 * the time limit passing loses.
 */
using UnityEngine;

public class CellPhoneGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    public Transform phone;

    public AnimationCurve xPosition;
    public AnimationCurve yPosition;
    public AnimationCurve zRotation;

    public float phoneScale;

    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    public float minAngle;
    public float maxAngle;

    private float xOffset;
    private float yOffset;
    private float zOffset;

    private void Start()
    {
        xOffset = Random.value;
        yOffset = Random.value;
        zOffset = Random.value;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            Lose();
        }

        // Curve values are mapped into the min..max ranges by Lerp, which clamps to 0..1; with an
        // offset near 1 the curve is read past time 1, where its wrap mode decides the value.
        phone.transform.position = new Vector2
        (
            Mathf.Lerp(minX, maxX, xPosition.Evaluate(timer + xOffset)),
            Mathf.Lerp(minY, maxY, yPosition.Evaluate(timer + yOffset))
        );
        phone.transform.rotation = Quaternion.Euler
        (
            0,//x
            0,//y
            Mathf.Lerp(minAngle, maxAngle, zRotation.Evaluate(timer + zOffset))
        );
        phone.transform.localScale = Vector3.one * phoneScale;

        //input check
        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // This is a 3D raycast of 1000 units from the camera through the mouse, so homeButton
            // needs a 3D collider in that range.
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000))
            {
                if(hit.collider.gameObject.name == "homeButton")
                {
                    Win();
                }
            }
        }
    }
}
