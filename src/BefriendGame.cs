using UnityEngine;

public class BefriendGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This class only ever calls Lose. Reaching 1 ends the game as a loss.
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            Lose();
        }
    }
}
