/*
 * Re-enables an ad button once a 20-second countdown runs out; Chest disables the button and
 * restarts the countdown. The timer only counts down while it is above zero, so it stops at or
 * just below 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour
{
    public float _waitTimer = 20;
    public Button _AdBtn;
    public  bool _enable;
    void Start()
    {
        _AdBtn.interactable = true;
    }
    void Update()
    {
        if (_waitTimer <= 0)
        {
            _enable = true;
        }
        else
        {
            _enable = false;
        }
        EnableBtn();
    }

    public void Chest()
    {
        _AdBtn.interactable = false;
        _waitTimer = 20;
    }
    void EnableBtn()
    {
        if (_enable)
        {
            _AdBtn.interactable = true;
        }
        else
        {
            _waitTimer -= Time.deltaTime;
        }
    }
}
