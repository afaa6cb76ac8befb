/*
 * Destroys its own GameObject when BtnClicked is called.
 */
using UnityEngine;
using UnityEngine.UI; 

public class SelectedTroopButton : MonoBehaviour
{
    public void BtnClicked()
    {
        Destroy(gameObject);
    }
}
