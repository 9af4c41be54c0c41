using UnityEngine;
using System.Collections;

public partial class MCMovement : MonoBehaviour
{
    public Sprite[] sprites; // Assign 10 sprites in the Inspector
    private int currentIndex = 0;
    private Coroutine animationCoroutine;

    /// <summary>
    /// Each call shows fps frames, 1/fps seconds apart, so it lasts about one second; currentIndex
    /// carries over between calls, so the cycle resumes where it stopped.
    /// </summary>
    IEnumerator AnimateMovement(int fps) {
        int totalFrames = fps; // Cycle through all frames
        
        for (int i = 0; i < totalFrames; i++) {
            // An empty sprites array makes the modulo divide by zero and throw.
            spriteRenderer.sprite = sprites[currentIndex % sprites.Length]; // Loop through 10 frames
            currentIndex++;
            yield return new WaitForSeconds(1f / fps); // Control speed
        }

        // Clearing the handle when the loop ends shows callers that no animation is running.
        animationCoroutine = null;
    }
}
