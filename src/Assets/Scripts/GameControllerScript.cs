/*
 * Runs the tree-scrolling round game driven by gamepad triggers. Each round starts armed: a pull
 * past 0.1 is latched, the enemy follows the trigger, and the peak is recorded until the trigger
 * reaches full or drops back below 0.1. The next frame grades that peak and scrolls the background
 * and trees by a matching amount. It also plays a character animation, sends the enemy to attack
 * or home, and awards points for trees passed. ResetGamepad then waits for release before
 * rearming, and the enemy's attack coroutine blocks input through setAttacking while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour
{
    public GameObject treePrefab;
    public GameObject mainCharacter;
    public GameObject enemy;
    public GameObject Goal;

    public GameObject PauseMenu;

    public float shift = 0.1f;

    private List<TreeScript> trees = new List<TreeScript>();
    private float screenRightEdge;
    private float screenLeftEdge;
    private ScrollingBackground scrollingBackground;
    private MCMovement mcScript;
    private EnemyMovement enemyScript;

    /// <summary>
    /// Counts scroll steps in units of shift; a tree spawns every five.
    /// </summary>
    private float moveCounter = 0f;
    /// <summary>
    /// Together with waitingForAnimate this forms the round state: animate true means reading a
    /// pull, both false means grade now, and reset true means waiting for release.
    /// </summary>
    private bool waitingForReset = false;
    private bool triggeredPulled = false;
    private bool waitingForAnimate = true;
    private bool isAttacking = false;
    private float highestTriggerValue = 0;

    private int score = 0;
    private bool isPaused;

    public Text scoreText;

    void Start()
    {
        screenRightEdge = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        screenLeftEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;

        SpawnTree();

        scrollingBackground = GetComponent<ScrollingBackground>();
        if (scrollingBackground == null)
        {
            Debug.LogError("scrollingBackground is NULL! Make sure ScrollingBackground is attached to GameController.");
        }
        UpdateScoreText(0);
        mcScript = mainCharacter.GetComponent<MCMovement>();
        enemyScript = enemy.GetComponent<EnemyMovement>();
        PauseMenu.SetActive(isPaused);

        if(enemyScript == null)
        {
            Debug.LogError("Enemy Script could not be found and is null.");
        }
        if(mcScript == null)
        {
            Debug.LogError("MC Script could not be found and is null.");
        }
    }

    void Update()
    {

        // A zero timeScale freezes the WaitForSeconds-based coroutines, but Update keeps polling
        // input.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            isPaused = !isPaused;
            PauseMenu.SetActive(isPaused);
            Time.timeScale = isPaused ? 0f : 1f;
        }

        if (waitingForAnimate || waitingForReset)
        {
            var gamepad = Gamepad.current;
            if (gamepad != null)
            {
                float leftTrigger = gamepad.leftTrigger.ReadValue();
                float rightTrigger = gamepad.rightTrigger.ReadValue();
                float maxTrigger = Mathf.Max(leftTrigger, rightTrigger);



                // Latches the start of a pull; triggeredPulled stays set until ResetGamepad clears
                // it.
                if (maxTrigger > 0.1 && !triggeredPulled && !isAttacking)
                {
                    triggeredPulled = true;
                    highestTriggerValue = maxTrigger;
                }
                

                if(maxTrigger > 0.1 && triggeredPulled && !isAttacking && waitingForAnimate) {
                    enemyScript.MoveEnemy(maxTrigger);
                }

                if (maxTrigger > highestTriggerValue && triggeredPulled && !isAttacking && waitingForAnimate) {
                    highestTriggerValue = maxTrigger;
                }
                

                // A pull ends either at full press or on release below 0.1, whichever comes first.
                if (maxTrigger >= 1f && triggeredPulled && !isAttacking && waitingForAnimate)
                {
                    waitingForAnimate = false;
                }
                else if (maxTrigger < 0.1 && triggeredPulled && !isAttacking && waitingForAnimate)
                {
                    waitingForAnimate = false;

                }

                // Lights the goal while the pull is in progress once its peak passes 0.8.
                if (highestTriggerValue > 0.8 && triggeredPulled && !isAttacking && waitingForAnimate)
                {
                    Goal.GetComponent<GoalScript>().GoalMet();
                }
            }
        }
        else if(!waitingForReset)
        {
            // Reached once per round, on the frame after the pull ends; it immediately sets
            // waitingForReset so that it does not repeat.
            Debug.Log("Highest: " + highestTriggerValue);
            // With shift 0.1, peak 0.5 scrolls 0.025 and costs a point along with an attack. Peak
            // 0.7 scrolls 0.05, also with an attack. A peak of 0.8 or more scrolls the full 0.1
            // and sends the enemy home without penalty.
            if (highestTriggerValue < 0.6)
            {
                StartCoroutine(HandleMovement(shift/4));
                mcScript.StartAnimation(2);
                StartCoroutine(enemyScript.AttackPlayer(this));
                UpdateScoreText(-1);
        
            }
            else if (highestTriggerValue < 0.8)
            {
                StartCoroutine(HandleMovement(shift /2));
                mcScript.StartAnimation(4);
                StartCoroutine(enemyScript.AttackPlayer(this));
                UpdateScoreText(-1);
            }
            else if (highestTriggerValue >= 0.8)
            {
                StartCoroutine(HandleMovement(shift));
                mcScript.StartAnimation(6);
                StartCoroutine(enemyScript.ResetEnemyPosition());
            }

            Goal.GetComponent<GoalScript>().GoalNotMet();


            waitingForReset = true;
            StartCoroutine(ResetGamepad());
            // Scoring sees the trees already moved, because HandleMovement's work runs before its
            // first yield inside StartCoroutine.
            CheckAndUpdateScore();
        }
    }

    private IEnumerator HandleMovement(float moveAmount)
    {
        if (moveAmount > 0)
        {
            scrollingBackground.MoveBackground(moveAmount);
            ShiftAllTrees(moveAmount);
            // With shift 0.1 a weak pull adds 0.25 and a strong one adds 1, so five strong pulls
            // spawn a tree; any excess past 5 is dropped by the reset to zero.
            moveCounter += moveAmount / shift;

            if (moveCounter >= 5)
            {
                SpawnTree();
                moveCounter = 0f;
            }

            DeleteOffscreenTrees();
        }
        
        yield return new WaitForSeconds(1f);
    }

    public void SpawnTree()
    {
        Vector3 spawnPosition = new Vector3(screenRightEdge + 2f, -2, 5);
        GameObject newTree = Instantiate(treePrefab, spawnPosition, Quaternion.identity);

        TreeScript treeScript = newTree.GetComponent<TreeScript>();
        if (treeScript != null)
        {
            trees.Add(treeScript);
        }
        else
        {
            Debug.LogError("Spawned tree does not have a TreeScript component!");
        }
    }

    private void ShiftAllTrees(float shiftAmount)
    {
        foreach (TreeScript tree in trees)
        {
            tree.MoveTree(shiftAmount);
        }
    }

    private void DeleteOffscreenTrees()
    {
        // Walking backwards keeps RemoveAt from skipping the next element.
        for (int i = trees.Count - 1; i >= 0; i--)
        {
            // This uses the same two-unit margin as the spawn point beyond the right edge.
            if (trees[i].transform.position.x < screenLeftEdge - 2f)
            {
                Destroy(trees[i].gameObject);
                trees.RemoveAt(i);
            }
        }
    }

    private void CheckAndUpdateScore()
    {
        foreach (TreeScript tree in trees)
        {
            // The scored flag limits each tree to one payout of 5 points.
            if (!tree.scored && tree.transform.position.x < mainCharacter.transform.position.x)
            {
                tree.scored = true;
                UpdateScoreText(5);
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
        // With no gamepad connected it ends at once and leaves the round flags unchanged.
        if (gamepad == null)
        {
            yield break;
        }
        while (true)
        {
            float leftTrigger = gamepad.leftTrigger.ReadValue();
            float rightTrigger = gamepad.rightTrigger.ReadValue();
            float maxTrigger = Mathf.Max(leftTrigger, rightTrigger);

            // Rearms only after both triggers fall below 0.1, so a held trigger cannot start the
            // next round.
            if (maxTrigger < 0.1f)
            {
                waitingForReset = false;  
                waitingForAnimate = true;
                triggeredPulled = false;
                highestTriggerValue = 0;
                yield break;
            }
            yield return null;
        }
    }

    public void setAttacking(bool value) {
        isAttacking = value;
    }
}
