/*
 * Swaps the cursor to cursorOverrideTexture on start with its hotspot at 16,16, and restores
 * defaultCursorTexture when the time limit runs out, just before Lose; Win is never called here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeartGame : Microgame
{
    public float timeLimit = 5f;
    private float timer;

    public Texture2D cursorOverrideTexture;
    public Texture2D defaultCursorTexture;
    // Start is called before the first frame update
    void Start()
    {
        ChangeCursor();
    }
    
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * 1f / timeLimit;
        if (timer > 1f)
        {
            RevertCursor();
            Lose();
        }
    }

    public void ChangeCursor()
    {
        Cursor.SetCursor(cursorOverrideTexture, new Vector2(16f, 16f), CursorMode.Auto);
    }

    public void RevertCursor()
    {
        Cursor.SetCursor(defaultCursorTexture, new Vector2(16f, 16f), CursorMode.Auto);
    }
}
