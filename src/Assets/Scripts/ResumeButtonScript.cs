/*
 * Unpauses by setting the global time scale back to one.
 */
using UnityEngine;

public class ResumeButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        Time.timeScale = 1f;
    }
}
