/*
 * The hand moves and turns from its start pose to its end pose as HandPositionCurve maps the 0..1
 * time fraction, and the time limit passing loses.
 */
using UnityEngine;

public class HoardGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    public Transform Hand;
    public Transform HandStartPosition;
    public Transform HandEndPosition;

    public AnimationCurve HandPositionCurve;

    private void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            Lose();
        }

        // Vector2.Lerp drops z, so the hand is placed at z 0.
        Hand.transform.position = Vector2.Lerp(HandStartPosition.position, HandEndPosition.position, HandPositionCurve.Evaluate(timer));
        Hand.transform.rotation = Quaternion.Lerp(HandStartPosition.rotation, HandEndPosition.rotation, HandPositionCurve.Evaluate(timer));
    }
}
