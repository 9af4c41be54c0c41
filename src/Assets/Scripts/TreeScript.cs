/*
 * Slides a tree left over one second each time MoveTree is called. Position is lerped by frame
 * from where the tree stood at the call.
 */
using UnityEngine;
using System.Collections;

public class TreeScript : MonoBehaviour
{
    public bool scored = false;

    public void MoveTree(float shiftAmount) {
        StartCoroutine(SmoothMove(shiftAmount));
    }

    IEnumerator SmoothMove(float shiftAmount) {
        Vector3 startPos = transform.position;
        // Multiplies the shift by 20, so 0.15 moves 3 units left.
        Vector3 endPos = startPos + new Vector3(-shiftAmount * 20, 0, 0);
        float duration = 1f;  // Total animation time
        float elapsedTime = 0f;

        while (elapsedTime < duration)
        {
            transform.position = Vector3.Lerp(startPos, endPos, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Snaps to the exact end, because the loop exits before the lerp fraction reaches 1.
        transform.position = endPos; // Set final position to ensure precision
    }
}
