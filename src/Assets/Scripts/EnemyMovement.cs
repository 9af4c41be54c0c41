/*
 * Moves and animates an enemy sprite relative to the spot where it starts. Controllers set its
 * position directly from a trigger value with MoveEnemy or MoveEnemyVertical. They run
 * AttackPlayer to lunge at the main character and come back, or ResetEnemyPosition to glide home.
 * A looping coroutine cycles the frames back and forth throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float maxMoveDistance = 5f;
    public float moveSpeed = 5f;
    public Transform mainCharacter;

    private Vector3 startPosition;

    private SpriteRenderer spriteRenderer;

    public List<Sprite> animateSprites;

    private int currentSpriteIndex = 0;
    private int direction = 1;

    void Start()
    {
        startPosition = transform.position;
        spriteRenderer = GetComponent<SpriteRenderer>();

        if(animateSprites.Count > 0)
        {
            StartCoroutine(AnimateSprite());
        }
    }


    void Update()
    {
        
    }

    private IEnumerator AnimateSprite() {
        while (true) { 
            if(animateSprites.Count > 0)
            {
                spriteRenderer.sprite = animateSprites[currentSpriteIndex];
                currentSpriteIndex += direction;

                // Bouncing at the ends plays the frames as a ping-pong: with three sprites the
                // order is 0, 1, 2, 1, 0, 1.
                if(currentSpriteIndex >= animateSprites.Count - 1 || currentSpriteIndex <= 0) {

                    direction *= -1;
                }
            }
            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// The target is the character's position when the attack begins, not a moving one; the
    /// controller's attacking flag stays set until the enemy is back home.
    /// </summary>
    public IEnumerator AttackPlayer(GameControllerScript gameScript) {
        gameScript.setAttacking(true);

        Vector3 playerPosition = mainCharacter.position;
        while (Vector3.Distance(transform.position, playerPosition) > 0.1f) {
            transform.position = Vector3.MoveTowards(transform.position, playerPosition, moveSpeed * Time.deltaTime);
            yield return null;
        }

        while (Vector3.Distance(transform.position, startPosition) > 0.1f) {
            transform.position = Vector3.MoveTowards(transform.position, startPosition, moveSpeed * Time.deltaTime);
            yield return null;
        }

        gameScript.setAttacking(false);

        yield return null;
    }

    public void MoveEnemy(float input) {
        // Trigger 0.5 with maxMoveDistance 5 puts the enemy 2.5 units right of its start, with no
        // smoothing.
        Vector3 targetPosition = startPosition + Vector3.right * (input* maxMoveDistance);
        transform.position = targetPosition;
    }

    public void MoveEnemyVertical(float input) {
        Vector3 targetPosition = startPosition + Vector3.up * (input  * maxMoveDistance);
        transform.position = targetPosition;
    }

    public IEnumerator ResetEnemyPosition() {
        Vector3 startPos = transform.position;
        float elapsedTime = 0f;

        float journeyLength = Vector3.Distance(startPos, startPosition);

        // Travel runs at a quarter of moveSpeed, so 2.5 units at speed 5 take 2 seconds; a zero
        // distance skips the loop and just snaps home.
        while(elapsedTime < journeyLength / (moveSpeed/4)) {
            transform.position = Vector3.Lerp(startPos, startPosition, elapsedTime * (moveSpeed/4) / journeyLength);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        transform.position = startPosition;
    }
}
