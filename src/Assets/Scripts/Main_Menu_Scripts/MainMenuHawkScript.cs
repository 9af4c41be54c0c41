/*
 * Drifts this object toward random points inside the minX–maxX by minY–maxY rectangle while a
 * coroutine cycles its sprite back and forth through animateSprites. Update counts time, and every
 * moveInterval seconds it has an even chance of choosing a new target. Each frame's step is
 * deltaTime/moveTime times the remaining distance, so motion slows as the target nears: with
 * moveTime 1, a 0.02 s frame and 5 units left, it moves 0.1 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuHawkScript : MonoBehaviour
{
    public List<Sprite> animateSprites;
    public float moveTime = 1f;
    public float moveInterval = 2f;
    public float minY = -3f;
    public float maxY = 3f;
    public float minX = -5f;
    public float maxX = 5f;
    /// <summary>
    /// Keeps the current z, so only x and y ever change.
    /// </summary>
    private Vector3 targetPosition;
    private float timer = 0f;
    /// <summary>
    /// Either 1 or -1. AnimateSprite flips it at each end of the sprite list.
    /// </summary>
    private int direction = 1;
    private SpriteRenderer spriteRenderer;
    private int currentSpriteIndex = 0;

    void Start()
    {
        targetPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), transform.position.z);
        spriteRenderer = GetComponent<SpriteRenderer>();

        // With no sprites the coroutine never starts and the renderer keeps its current sprite.
        if (animateSprites.Count > 0)
        {
            StartCoroutine(AnimateSprite());
        }
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= moveInterval)
        {
            timer = 0f;
            // The timer resets even when this roll fails, so the next chance comes one full
            // interval later.
            if (Random.value > 0.5f)
            {
                targetPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), transform.position.z);
            }
        }

        // Smoothly interpolate toward target position
        transform.position = Vector3.MoveTowards(
            transform.position, 
            targetPosition, 
            (Time.deltaTime / moveTime) * (targetPosition - transform.position).magnitude
        );
    }

    /// <summary>
    /// Ping-pongs through the list: with 4 sprites it shows 0,1,2,3,2,1,0,1… Direction flips when
    /// the index reaches the last slot or 0, and the sprite advances every 0.15 s.
    /// </summary>
    IEnumerator AnimateSprite()
    {
        while (true)
        {
            if (animateSprites.Count > 0)
            {
                spriteRenderer.sprite = animateSprites[currentSpriteIndex];

                // Step the index in the current direction
                currentSpriteIndex += direction;

                // if we have reached either the end or the beggining of our animated sprites
                if (currentSpriteIndex >= animateSprites.Count - 1 || currentSpriteIndex <= 0)
                {
                    direction *= -1; // switch directions
                }
            }

            yield return new WaitForSeconds(0.15f);
        }
    }
}
