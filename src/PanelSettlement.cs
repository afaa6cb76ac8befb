/*
 * Fills the settlement panel each time it is enabled, using PlayerPrefs and the GameManager and
 * LevelManager singletons, and re-enables the double-reward button. SetXPTextInfo stores the XP
 * earned, which ResetDoubleCoinXPNum later shows doubled.
 */
using UnityEngine.UI;
using UnityEngine;


public class PanelSettlement : MonoBehaviour
{
    public Text _CurrCoinNum;
    public Text _DoubleCoinNum;
    public Text _XPLevel;
    public Text _CurrXPNum;
    public Text _DoubelXPNum;
    public Image _XpImg;
    public Button btn_GetDouble;
    int MaxXp;
    int tXP;
    void Start()
    {
       
    }

    void OnEnable()
    {
        MaxXp = PlayerPrefs.GetInt("TargetXp");
        _CurrCoinNum.text = GameManager.Instance.GetTotalCoin().ToString();
        _DoubleCoinNum.text = "+" + LevelManager.Instance._coinReward;
        _CurrXPNum.text = PlayerPrefs.GetInt("CurrentXp").ToString();
        _XPLevel.text = PlayerPrefs.GetInt("Level").ToString();
        // The fill ratio is CurrentXp / TargetXp; for example, 30 of 120 gives 0.25.
        _XpImg.fillAmount = (1.0f / MaxXp) * PlayerPrefs.GetInt("CurrentXp");
        btn_GetDouble.interactable = true;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 双倍数据
    /// </summary>
    public void ResetDoubleCoinXPNum()
    {
        _DoubleCoinNum.text = "+" + LevelManager.Instance._coinReward*2;
        // Uses tXP, so SetXPTextInfo has to run first; otherwise this shows +0.
        _DoubelXPNum.text = "+"+tXP*2;
    }

    /// <summary>
    /// 设置区域Xp值
    /// </summary>
    public void SetXPTextInfo(int tempXp)
    {
        tXP = tempXp;
        _DoubelXPNum.text = "+" + tempXp;
    }

}
