/*
 * Runs the sky game, where the enemy's height follows the gamepad trigger. Clouds spawn past the
 * right edge and drift off the left. Coins drop in at the top every 20 seconds and expire after
 * ten, and the enemy earns 5 points by coming within 0.75 of a coin on both axes. Separately, each
 * pull whose peak reaches 0.8 scores 1 once the trigger falls 0.3 below that peak. ResetGamepad
 * then waits for the trigger to drop under 0.3 before the next pull counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class HawkGameController : MonoBehaviour
{
    public GameObject enemy;
    public GameObject Goal;
    public GameObject coinPrefab;
    public GameObject cloudPrefab;

    public GameObject PauseMenu;

    private Material backgroundMaterial;
    public float shift = 0.1f;
    private float offset = 0f;

    private List<CoinScript> coins = new List<CoinScript>();
    private List<CloudScript> clouds = new List<CloudScript>();
    private float screenRightEdge;
    private float screenLeftEdge;
    private float screenTopEdge;
    private float screenBottomEdge;
    private EnemyMovement enemyScript;
    /// <summary>
    /// True while a pull is being tracked; false between scoring a pull and the trigger's release.
    /// </summary>
    private bool waitingForReset = true;
    private float highestTriggerValue = 0;

    private int score = 0;

    public Text scoreText;
    private bool isPaused;

    /// <summary>
    /// Taken from the audio singleton in Start, replacing any value set in the Inspector.
    /// </summary>
    public AudioManagerScript Audio;

    void Start()
    {

        Audio = AudioManagerScript.Instance;
        screenRightEdge = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        screenLeftEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        screenTopEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        screenBottomEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;

        // Integer bounds exclude the top, giving 3 to 9 clouds spread over the whole screen so the
        // sky is not empty at start.
        int randomCloudCount = Random.Range(3, 10);
        for (int i = 0; i < randomCloudCount; i++) {
            float x = Random.Range(screenLeftEdge, screenRightEdge);
            float y = Random.Range(screenBottomEdge, screenTopEdge);
            Vector3 spawnPosition = new Vector3(x, y, 7);
            CloudScript newCloud = Instantiate(cloudPrefab, spawnPosition, Quaternion.identity).GetComponent<CloudScript>();
            
            if (newCloud != null) {
                clouds.Add(newCloud);
                
            }
            else {
                Debug.LogError("Spawned cloud does not have a CloudScript component!");
            }
        }


        UpdateScoreText(0);

        enemyScript = enemy.GetComponent<EnemyMovement>();
        PauseMenu.SetActive(isPaused);

        if (enemyScript == null)
        {
            Debug.LogError("Enemy Script could not be found and is null.");
        }
        SpriteRenderer backgroundRenderer = GetComponent<SpriteRenderer>();
        if (backgroundRenderer != null && backgroundRenderer.material != null)
        {
            backgroundMaterial = backgroundRenderer.material;
        }
        StartCoroutine(SpawnCloudsRoutine());
        // Each routine spawns before its first wait, so one coin appears as soon as the scene
        // starts.
        StartCoroutine(SpawnCoinRoutine());
    }

    private IEnumerator SpawnCloudsRoutine()
    {
        while (true)
        {
            SpawnClouds();
            yield return new WaitForSeconds(Random.Range(0f, 2f));
        }
    }

    private IEnumerator SpawnCoinRoutine() {
        while (true)
        {
            SpawnCoin();
            yield return new WaitForSeconds(20);
        }
    }

    void Update()
    {
        // Lets trigger input keep arriving while the game window does not have focus.
        InputSystem.settings.backgroundBehavior = InputSettings.BackgroundBehavior.IgnoreFocus;

        if (Input.GetKeyDown(KeyCode.Escape)) {
            isPaused = !isPaused;
            PauseMenu.SetActive(isPaused);
            Time.timeScale = isPaused ? 0f : 1f;
        }

        if (backgroundMaterial != null)
        {
            // The offset grows by shift per second of scaled time, so scrolling stops while
            // paused.
            offset += Time.deltaTime * shift;
            backgroundMaterial.mainTextureOffset = new Vector2(offset, 0f);
        }

        // Cleanup and coin pickup run before the gamepad check, so they continue with no
        // controller connected.
        CheckAndUpdateScore();
        DeleteOffscreenClouds();
        DeleteCoins();
        var gamepad = Gamepad.current;

        if (gamepad == null) {
            return;
        }

        float leftTrigger = gamepad.leftTrigger.ReadValue();
        float rightTrigger = gamepad.rightTrigger.ReadValue();
        float maxTrigger = Mathf.Max(leftTrigger, rightTrigger);

        // Applied every frame, tracked or not: trigger 0.6 with maxMoveDistance 5 places the enemy
        // 3 units above its start.
        enemyScript.MoveEnemyVertical(maxTrigger);

        if (waitingForReset)
        {
            if (maxTrigger > highestTriggerValue)
            {
                highestTriggerValue = maxTrigger;
            }

            if (highestTriggerValue >= 0.8){
                Goal.GetComponent<GoalScript>().GoalMet();
            } else {
                Goal.GetComponent<GoalScript>().GoalNotMet();
            }

            // A pull ends when the trigger falls more than 0.3 below its peak. Peak 0.9 ends below
            // 0.6 and scores; peak 0.5 ends below 0.2 with no point.
            if (maxTrigger < highestTriggerValue - 0.3)
            {
                if (highestTriggerValue >= 0.8)
                {
                    UpdateScoreText(1);
                }
                waitingForReset = false;
                StartCoroutine(ResetGamepad());
            }
        }
    }

    private void SpawnClouds()
    {
        int numberOfClouds = Random.Range(1, 5);
        for (int i = 0; i < numberOfClouds; i++) {

            // Spawned in a two-unit band just past the right edge so that clouds slide into view.
            float x = Random.Range(screenRightEdge, screenRightEdge + 2);
            float y = Random.Range(screenBottomEdge, screenTopEdge);
            Vector3 spawnPosition = new Vector3(x, y, 7);
            CloudScript newCloud = Instantiate(cloudPrefab, spawnPosition, Quaternion.identity).GetComponent<CloudScript>();

            if (newCloud != null) {
                clouds.Add(newCloud);
            }
            else {
                Debug.LogError("Spawned cloud does not have a CloudScript component!");
            }
        }
    }

    private void DeleteCoins() {
        // Backwards iteration keeps RemoveAt from skipping an element.
        for(int i = coins.Count - 1; i>= 0; i--) {
            if(coins[i].checkTimer()) {
                Destroy(coins[i].gameObject);
                coins.RemoveAt(i);
            }
        }
    }

    private void DeleteOffscreenClouds()
    {
        for (int i = clouds.Count - 1; i >= 0; i--)
        {
            if (clouds[i].transform.position.x < screenLeftEdge - 2)
            {
                Destroy(clouds[i].gameObject);
                clouds.RemoveAt(i);
            }
        }
    }

    public void SpawnCoin()
    {
        // Placed at x 0 on the top edge; CoinScript then lowers it to its resting height.
        Vector3 spawnPosition = new Vector3(0, screenTopEdge, 5);
        CoinScript newCoin = Instantiate(coinPrefab, spawnPosition, Quaternion.identity).GetComponent<CoinScript>();        
        if (newCoin != null)
        {
            coins.Add(newCoin);
        }
        else
        {
            Debug.LogError("Spawned coin does not have a CoinScript component!");
        }
    }

    private void CheckAndUpdateScore()
    {
       for (int i = coins.Count - 1; i >= 0; i--)
       {
            CoinScript coin = coins[i];
            // Unity's null check also returns true for destroyed objects.
            if (coin != null && enemy != null)
            {
                float deltaX = Mathf.Abs(coin.transform.position.x - enemy.transform.position.x);
                float deltaY = Mathf.Abs(coin.transform.position.y - enemy.transform.position.y);

                float collectionThreshold = 0.75f;

                // This is a square test, not a distance: a coin at (0, 0.75) and the enemy at
                // (0.5, 1.4) differ by 0.5 and 0.65, so the coin is collected.
                if (deltaX <= collectionThreshold && deltaY <= collectionThreshold)
                {
                    Audio.playCoinSound();
                    UpdateScoreText(5);

                    Destroy(coin.gameObject);
                    coins.RemoveAt(i);
                }
            }
        }  
    }

    private void UpdateScoreText(int update)
    {
        score += update;
        if (scoreText != null)
        {
            scoreText.text = "Score: " + score.ToString();
        }
    }

    private IEnumerator ResetGamepad()
    {
        var gamepad = Gamepad.current;
        // With no gamepad connected it ends at once and pulls stay unarmed.
        if (gamepad == null)
        {
            yield break;
        }
        while (true)
        {
            float leftTrigger = gamepad.leftTrigger.ReadValue();
            float rightTrigger = gamepad.rightTrigger.ReadValue();
            float maxTrigger = Mathf.Max(leftTrigger, rightTrigger);

            // Rearming clears the peak so the next pull is measured from zero.
            if (maxTrigger < 0.3f)
            {
                waitingForReset = true;
                highestTriggerValue = 0;
                yield break;
            }
            yield return null;
        }
    }
}
