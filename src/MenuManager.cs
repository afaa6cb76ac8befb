using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu scene: the player's coins, saved under "TotalCoin", and the click sound.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;
    public int _totalCoin;
    public Text _totalCoinText;
    public AudioSource _clickSound;

    void Awake()
    {
        Instance = this;
        _totalCoin = PlayerPrefs.GetInt("TotalCoin");
    }

    void Start()
    {
        _totalCoinText.text = _totalCoin.ToString();
    }

    public void SetTotalCoin()
    {
        PlayerPrefs.SetInt("TotalCoin", _totalCoin);
        _totalCoinText.text = _totalCoin.ToString();
    }

    public void NoCoinPopUp()
    {
        Tip.Instance.SetCom("金币不足");
    }

    public void playSFX()
    {
        _clickSound.Play();
    }
}
