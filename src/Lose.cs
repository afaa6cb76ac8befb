using UnityEngine;

/// <summary>
/// Shows the lose panel when the player's vehicle is destroyed.
/// </summary>
public class Lose : MonoBehaviour
{
    public static Lose instance;
    public GameObject _losePanel;

    void Awake()
    {
        instance = this;
    }

    public void Lost()
    {
        _losePanel.SetActive(true);
    }
}
