/*
 * Shows whether a pull met its target by swapping the renderer's material between notMet, set on
 * start, and met when GoalMet is called.
 */
using UnityEngine;
public class GoalScript : MonoBehaviour
{
    public GameObject enemy;
    public Material notMet;
    public Material met;
    private Renderer rend;


    void Start()
    {
        rend = GetComponent<Renderer>();
        rend.material = notMet;
        
    }

    void Update()
    {

    }

    public void GoalMet()
    {
        rend.material = met;
    }

    public void GoalNotMet()
    {
        rend.material = notMet;
    }
}
