using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Luck wheel panel: the spin button, and the button that watches an ad for a spin.
/// </summary>
public class LuckWheelTimer : MonoBehaviour
{
    public static LuckWheelTimer Instance;
    public Button _spinButton;
    public Button _watchAds;

    void Awake()
    {
        Instance = this;
    }

    public void enableButton()
    {
        _spinButton.interactable = true;
    }
}
