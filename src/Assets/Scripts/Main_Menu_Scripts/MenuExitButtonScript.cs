/*
 * Ends the application when the button's click handler calls it.
 */
using UnityEngine;

public class MenuExitButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        Application.Quit();
    }
}
