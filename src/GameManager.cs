using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    public List<LevelInfo> levelInfo;
    public static GameManager singleton;

    public float FadeInterval = 1f;

    public Image FadeImage;
    public Image winLossDisplay;
    public Image winDisplay;
    public Image lossDisplay;
    public TextMeshProUGUI scoreUI;

    public float startDelay = 2f;
    public float fadedTime = 1f;

    //cache static reference to this gamemanager
    //gamemanager object cannot be destroyed during transitions
    //updates score
    private Microgame currentGame;
    private int score;

    //life
    public int currentDifficulty = -1;
    public int currentLives = 3;
    public GameObject life1;
    public GameObject life2;
    public GameObject life3;
    private int currentGameScene = -1; //allows one to load the next level while the current one is still open

    private List<int> levelOrder;

    public bool gameLock; //true if the game is transitioning to next cutscene, blocks player input
    private bool gameLoaded; //cannot unload a game thats not loaded

    //symbols
    public Transform spaceSymbol;
    public Transform arrowSymbol;
    public Transform mouseSymbol;

    private void Awake()
    {
        // Only the latest Awake is kept as singleton. DontDestroyOnLoad keeps it through
        // single-mode scene loads.
        singleton = this;
        DontDestroyOnLoad(gameObject);

        //reset score
        score = 0;
    }

    //hackfixed escape
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private void GenerateLevelOrder()
    {
        if (currentDifficulty != -1)
        {
            Debug.Log("Increasing Difficulty");
        }

        // The first call moves -1 to 0 (easy). Each reshuffle after all levels are played raises
        // difficulty by one.
        currentDifficulty += 1;

        levelOrder = new List<int>();

        for(int i = 0; i < levelInfo.Count; i++)
        {
            // Inserting each index at a random slot from 0 to Count gives a shuffle. The +1 is
            // needed because integer Range excludes the max, so the end can be chosen.
            levelOrder.Insert(Random.Range(0, (levelOrder.Count + 1)), i);
        }
    }

    private void Start()
    {
        // Each win raises timeScale by 1%, so it is reset here.
        Time.timeScale = 1;

        // The string must match the method name.
        Invoke("LoadNextGame", startDelay);
    }

    //unloads cached current minigame
    private void UnloadGame()
    {
        // -1 means no game scene has been recorded yet.
        if (currentGameScene != -1)
        {
            SceneManager.UnloadScene(currentGameScene);
            return;
        }

        gameLoaded = false;
    }

    private void OnLevelWasLoaded(int level)
    {
        Debug.Log("Game Loaded");
    }

    //remote caller for updating scores and loading the next game
    public void WinGame()
    {
        //dont allow inputs while game is transitioning to next game
        if(gameLock)
        {
            return;
        }

        // gameLock above ensures only the first result per transition is scored.
        score ++;
        scoreUI.text = score.ToString();

        Debug.Log("Win " + currentGameScene);

        winDisplay.gameObject.SetActive(true);
        lossDisplay.gameObject.SetActive(false);

        LoadNextGame();

        // This compounds, e.g. 10 wins give about 1.105. The transitions speed up too, since they
        // use deltaTime.
        Time.timeScale *= 1.01f;
    }

    public void LoseGame()
    {
        //dont allow inputs while game is transitioning to next game
        if (gameLock)
        {
            return;
        }

        Debug.Log("Lose " + currentGameScene);

        winDisplay.gameObject.SetActive(false);
        lossDisplay.gameObject.SetActive(true);

        // At 0 lives, no next game loads, so gameLock stays false.
        currentLives--;
        UpdateLifeDisplay();

        //out of lives ends the run, no next game
        if (currentLives > 0)
        {
            LoadNextGame();
        }
    }

    private void UpdateLifeDisplay()
    {
        // Counts above 3 still show three icons.
        life1.SetActive(currentLives >= 1);
        life2.SetActive(currentLives >= 2);
        life3.SetActive(currentLives >= 3);
    }

    private void LoadNextGame()
    {
        StartCoroutine(LoadNextGameCoroutine());
    }

    IEnumerator LoadNextGameCoroutine()
    {
        // The lock is set first so Win and Lose calls from the old game are ignored for the whole
        // transition.
        gameLock = true;
        // The next game and its control symbols are chosen while the old game is still on screen.
        int gameIndex = ChooseRandomGame();

        float timer = 0f;
        
        //bottom UI "badge" plays full out
        while (timer < 1)
        {
            timer += Time.deltaTime / FadeInterval;
            // The badge grows from 0 to full height over FadeInterval seconds of scaled time.
            winLossDisplay.rectTransform.sizeDelta = new Vector2(1920, 1080 * timer);
            yield return null;
        }
        // Snaps to the exact size, since the loop can overshoot.
        winLossDisplay.rectTransform.sizeDelta = new Vector2(1920, 1080);

        yield return new WaitForSeconds(fadedTime);

        //FadeImage animations
        timer = 0f;

        //fadeimage plays out fully
        while (timer < 1)
        {
            timer += Time.deltaTime / FadeInterval;
            FadeImage.rectTransform.sizeDelta = new Vector2(1920, 1080 * timer);
            yield return null;
        }
        // The badge collapses while the fade image covers the screen.
        winLossDisplay.rectTransform.sizeDelta = new Vector2(1920, 0);

        winDisplay.gameObject.SetActive(false);
        lossDisplay.gameObject.SetActive(false);

        //fade image stays full
        FadeImage.rectTransform.sizeDelta = new Vector2(1920, 1080);

        //wait for FadedTime
        yield return new WaitForSeconds(fadedTime);

        //unload game
        UnloadGame();

        //load game scene
        LoadGame(gameIndex);

        // A scene from LoadScene is ready the next frame, so wait before revealing it.
        yield return null;

        //fadeimage collapses
        timer = 1f;
        while (timer > 0)
        {
            timer -= Time.deltaTime / FadeInterval;
            FadeImage.rectTransform.sizeDelta = new Vector2(1920, 1080 * timer);
            yield return null;
        }
        FadeImage.rectTransform.sizeDelta = new Vector2(1920, 0);
        
        // Input is unlocked only after the fade has cleared.
        gameLock = false;
    }

    private int ChooseRandomGame()
    {
        //randomly generate new level order if empty
        if(levelOrder == null || levelOrder.Count == 0)
        {
            GenerateLevelOrder();
        }

        // An empty levelInfo leaves levelOrder empty, and this index throws.
        int gameIndex = levelOrder[0];

        levelOrder.RemoveAt(0);

        //control UI change
        ShowControls(gameIndex);

        return gameIndex;
    }

    private void LoadGame (int i)
    {
        // An index out of range loads nothing and leaves currentGameScene as it was.
        if (levelInfo.Count > i)
        {
            SceneManager.LoadScene(levelInfo[i].buildIndex);
            currentGameScene = levelInfo[i].buildIndex;
        }
    }


    public void ShowControls (int i)
    {
        bool space = levelInfo[i].spaceRequired;
        bool arrows = levelInfo[i].arrowsRequired;
        bool mouse = levelInfo[i].mouseRequired;
        
        // Each symbol is optional, and missing ones are skipped.
        if(spaceSymbol)
        {
            spaceSymbol.gameObject.SetActive(space);
        }
        if(arrowSymbol)
        {
            arrowSymbol.gameObject.SetActive(arrows);
        }
        if(mouseSymbol)
        {
            mouseSymbol.gameObject.SetActive(mouse);
        }
    }
}
