/*
 * Spawns trees at the right edge and retires them past the left edge. Every spawnInterval seconds
 * it has an even chance of creating one at (offScreenX, -2.25). Once per second each tracked tree
 * is told to glide left, and TreeScript turns 0.15 into 3 units over one second. With offScreenX
 * 10, a tree goes 10, 7, … -8, -11, so it is destroyed after its seventh move.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuTreeSpawnerScript : MonoBehaviour
{
    public GameObject treePrefab;
    public float spawnInterval = 2f;
    public float offScreenX = 10f;
    public float minY = -3f;
    public float maxY = 3f;

    /// <summary>
    /// Only trees in this list are moved or destroyed by this spawner.
    /// </summary>
    private List<GameObject> spawnedTrees = new List<GameObject>();
    private float timer = 0f;
    private float moveTimer = 0f;

    void Start()
    {
        spawnedTrees = new List<GameObject>(); // keeps track of spawned trees
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= spawnInterval)
        {
            if (Random.value > 0.5)
            {
                SpawnTree();
            }
            timer = 0f;
        }

        // stop following trees once off screen
        for (int i = spawnedTrees.Count - 1; i >= 0; i--)
        {
            GameObject tree = spawnedTrees[i];
            if (tree.transform.position.x < -offScreenX)
            {
                Destroy(tree);
                spawnedTrees.RemoveAt(i);
            }
        }

        // move all trees, one smooth move a second each
        moveTimer += Time.deltaTime;
        if (moveTimer >= 1f)
        {
            // Resetting to zero drops any overshoot past one second, so moves drift slightly later
            // than once a second.
            moveTimer = 0f;
            foreach (GameObject tree in spawnedTrees)
            {
                tree.GetComponent<TreeScript>().MoveTree(0.15f);
            }
        }
    }

    void SpawnTree()
    {
        GameObject newTree = Instantiate(treePrefab, new Vector3(offScreenX, -2.25f, 0f), Quaternion.identity);
        spawnedTrees.Add(newTree);
    }
}
