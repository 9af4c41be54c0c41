using UnityEngine;
using System.Collections;

public class MCMovement : MonoBehaviour
{
    public Sprite[] sprites; // Assign 10 sprites in the Inspector
    private int currentIndex = 0;
    private SpriteRenderer spriteRenderer;
    private Coroutine animationCoroutine;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (sprites.Length < 10)
        {
            Debug.LogError("Assign 10 sprites in the Inspector!");
        }
    }

    void Update()
    {
    }

    public void StartAnimation(int fps) {
        // Stop the coroutine if it's already running
        if (animationCoroutine != null)
        {
            StopCoroutine(animationCoroutine);
        }

        // Start the new animation coroutine
        animationCoroutine = StartCoroutine(AnimateMovement(fps));
    }

    IEnumerator AnimateMovement(int fps) {
        int totalFrames = fps; // Cycle through all frames
        
        for (int i = 0; i < totalFrames; i++) {
            spriteRenderer.sprite = sprites[currentIndex % sprites.Length]; // Loop through 10 frames
            currentIndex++;
            yield return new WaitForSeconds(1f / fps); // Control speed
        }

        animationCoroutine = null;
    }
}
