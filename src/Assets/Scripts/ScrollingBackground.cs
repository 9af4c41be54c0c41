/*
 * Scrolls a renderer's texture horizontally with a one-second eased shift for each MoveBackground
 * call. The offset is kept in a field shared by all running scrolls.
 */
using UnityEngine;
using System.Collections;

public class ScrollingBackground : MonoBehaviour
{
    private Material bgMaterial;
    private Vector2 offset;

    void Start()
    {
        // Reading Renderer.material gives this renderer its own material instance, so other
        // objects with the same material do not scroll.
        bgMaterial = GetComponent<Renderer>().material;
        offset = bgMaterial.mainTextureOffset;
    }

    public void MoveBackground(float scrollStep)
    {
        // The field is unset if this is called before Start has run.
        if (bgMaterial == null)
        {
            Debug.LogError("bgMaterial is null! Make sure the object has a Renderer with a Material.");
            return;
        }

        StartCoroutine(SmoothScroll(scrollStep));
    }

    IEnumerator SmoothScroll(float scrollStep)
    {
        float duration = 1f;  // Total animation time
        float elapsedTime = 0f;
        // Starts from the shared offset. A call made while an earlier scroll is still running
        // begins from that partly scrolled value.
        float startOffsetX = offset.x;
        // The % applies to scrollStep before it is added: 0.15 stays 0.15, while 250 becomes 50.
        float endOffsetX = startOffsetX + scrollStep % 100;

        while (elapsedTime < duration)
        {
            offset.x = Mathf.Lerp(startOffsetX, endOffsetX, elapsedTime / duration);
            bgMaterial.mainTextureOffset = offset;
            elapsedTime += Time.deltaTime;

            yield return null;  // Wait until next frame
        }

        // The loop stops on the last frame before t reaches 1, so this snaps to the exact end.
        offset.x = endOffsetX; // Set final offset to ensure precision
        bgMaterial.mainTextureOffset = offset;
    }
}
