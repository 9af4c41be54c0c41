/*
 * Animates the main character from sprite lists. A looping idle animation runs in the background,
 * and one-shot animations take over the sprite while they play. The loop skips its frames during
 * that time and resumes afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MCMovement : MonoBehaviour
{
    public List<Sprite> spriteAnimationJump;
    public List<Sprite> spriteAnimationFlight;
    public List<Sprite> spriteAnimationDial;
    public List<Sprite> spriteAnimationCongrats;
    private SpriteRenderer spriteRenderer;

    private Vector3 startPosition;

    private bool animationPlaying = false;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        startPosition = transform.position;

        StartAnimation(0);
    }

    void Update()
    {

    }

    /// <summary>
    /// Code 0 loops the jump frames at 0.1 s and 1 loops the dial frames at 0.15 s. Code 2 plays
    /// flight once, 3 plays dial once, and any other code, such as 4 or 6, plays congrats once.
    /// </summary>
    public void StartAnimation(int code)
    {

        List<Sprite> currentSprites;
        if (code == 1)
        {
            currentSprites = spriteAnimationJump;
        }
        else if (code == 2)
        {
            currentSprites = spriteAnimationFlight;
        }
        else if (code == 3)
        {
            currentSprites = spriteAnimationDial;
        }
        else
        {
            currentSprites = spriteAnimationCongrats;
        }

        // Any request, looping or one-shot, is ignored while a one-shot is still playing.
        if (!animationPlaying)
        {
            // Stopping the stored loop first keeps two loops from fighting over the sprite.
            if ((code == 0 || code == 1) && animationCoroutine != null)
            {
                StopCoroutine(animationCoroutine);
            }
            if (code == 0)
            {
                animationCoroutine = StartCoroutine(LoopSpriteAnimation(spriteAnimationJump, 0.1f));
            } else if(code == 1)
            {
                animationCoroutine = StartCoroutine(LoopSpriteAnimation(spriteAnimationDial, 0.15f));
            }
            else
            {
                StartCoroutine(PlaySpriteAnimation(currentSprites, 0.1f));

            }

        }
    }

    private IEnumerator PlaySpriteAnimation(List<Sprite> animationSprites, float frameDuration)
    {
        // This flag is what pauses the loop and blocks new requests.
        animationPlaying = true;
        foreach (var sprite in animationSprites)
        {
            spriteRenderer.sprite = sprite;
            yield return new WaitForSeconds(frameDuration);
        }
        animationPlaying = false;
    }

    private IEnumerator LoopSpriteAnimation(List<Sprite> animationSprites, float frameDuration)
    {
        while (true) { 
            foreach (var sprite in animationSprites)
            {
                if (!animationPlaying)
                {
                    spriteRenderer.sprite = sprite;
                }
                yield return new WaitForSeconds(frameDuration);
            }
        }
    }
}
