using UnityEngine;
using UnityEngine.SceneManagement;

public class CutsceneSkipper : MonoBehaviour
{
    public KeyCode skipKey = KeyCode.Space;
    public int buildIndex;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(skipKey))
        {
            // This loads by build index in single mode, replacing the open scenes.
            SceneManager.LoadScene(buildIndex);
        }
    }
}
