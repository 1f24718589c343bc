/*
 * Shakes the object about its parent by sampling ShakeX and ShakeY at scaled game time, each with
 * its own random offset so the axes differ, then scaling by intensity; the setters let events
 * change both while it runs.
 */
using UnityEngine;

public class Shaker : MonoBehaviour
{
    public AnimationCurve ShakeX;
    public AnimationCurve ShakeY;

    public float intensity = 1f;
    public float speed = 1f;

    private float xOffset;
    private float yOffset;

    private void Start()
    {
        xOffset = Random.value;
        yOffset = Random.value;
    }

    private void Update()
    {
        transform.localPosition = new Vector3(ShakeX.Evaluate(Time.time * speed + xOffset), ShakeY.Evaluate(Time.time * speed + yOffset)) * intensity;
    }

    public void SetIntensity(float f)
    {
        intensity = f;
    }

    public void SetSpeed(float f)
    {
        speed = f;
    }
}
