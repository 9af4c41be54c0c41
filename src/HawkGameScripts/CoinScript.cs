/*
 * Drives a falling coin: it descends until just below y 0.75, cycles its sprites, and reports when
 * it has existed for ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    public float moveSpeed = 2;
    public bool collected = false;

    private float lifetime = 10f;
    public List<Sprite> spriteAnimation;
    private SpriteRenderer mySprite;
    private int currentSpriteIndex = 0;
    private float creationTime;

    void Start()
    {
        mySprite = GetComponent<SpriteRenderer>();
        creationTime = Time.time;
        StartCoroutine(Animate());
    }


    void Update()
    {
        moveIntoPosition();
    }

    private IEnumerator Animate() {
        while (true){
            mySprite.sprite = spriteAnimation[currentSpriteIndex];
            // Wraps to the first frame after the last: with four sprites the order is 0, 1, 2, 3,
            // 0.
            currentSpriteIndex = spriteAnimation.Count <= currentSpriteIndex + 1 ? 0 : currentSpriteIndex + 1 ;
            yield return new WaitForSeconds(0.15f);
        }
    }

    private void moveIntoPosition() {
        Vector3 startPosition = new Vector3(0, 0.75f, 5);
        // Moves while at or above 0.75, so it stops after the first frame that carries it below.
        if(startPosition.y <= transform.position.y) {
        
            transform.position += Vector3.down * moveSpeed * Time.deltaTime;
        }
    }

    public bool checkTimer() {
        if(Time.time - creationTime >= lifetime) {
            return true;
        } else {
            return false;
        }
    }

}
