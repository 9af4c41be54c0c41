/*
 * Lays a trail of sprite segments behind trailHead. A coroutine spawns objectsPerSecond segments
 * per second at its position, and Update slides them all left at trailSpeed, destroying the oldest
 * once it passes deleteThreshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrailManager : MonoBehaviour
{
    public GameObject trailPrefab;
    public Transform trailHead;
    public float trailSpeed = 5f;
    public float deleteThreshold = -10f;
    public float objectsPerSecond = 20f;

    private float spawnInterval;
    private List<GameObject> trailSegments = new List<GameObject>();
    private int sortingOrder = 100;

    void Start()
    {
        spawnInterval = 1f / objectsPerSecond;
        StartCoroutine(SpawnTrailCoroutine());
    }

    void Update()
    {
        MoveTrailSegments();
    }

    private IEnumerator SpawnTrailCoroutine()
    {
        while (true)
        {
            for (int i = 0; i < objectsPerSecond; i++)
            {
                SpawnTrailSegment();
                yield return new WaitForSeconds(spawnInterval);
            }
            // Waits out what remains of the second; with 20 per second the interval is 0.05 and
            // the remainder is roughly zero.
            yield return new WaitForSeconds(1f - (objectsPerSecond * spawnInterval));
        }
    }

    private void SpawnTrailSegment()
    {
        GameObject newSegment = Instantiate(trailPrefab, trailHead.position, Quaternion.identity);
        SpriteRenderer segmentRenderer = newSegment.GetComponent<SpriteRenderer>();
        if (segmentRenderer != null)
        {
            segmentRenderer.sortingOrder = sortingOrder;
        }

        // Each newer segment gets a lower sorting order, so it draws beneath those spawned before
        // it.
        sortingOrder--;

        trailSegments.Add(newSegment);
    }

    private void MoveTrailSegments()
    {
        for (int i = 0; i < trailSegments.Count; i++)
        {
            trailSegments[i].transform.position += Vector3.left * trailSpeed * Time.deltaTime;
        }

        // Only the first, oldest segment is checked, so at most one is removed per frame.
        if (trailSegments.Count > 0 && trailSegments[0].transform.position.x <= deleteThreshold)
        {
            Destroy(trailSegments[0]);
            trailSegments.RemoveAt(0);
            if (trailSegments.Count == 0)
            {
                // An empty trail restarts the ordering at 100.
                sortingOrder = 100;
            }
        }
    }
}
