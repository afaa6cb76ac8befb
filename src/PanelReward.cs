using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward popup that survives scene loads. Only the first instance is stored in Instance; a copy
/// that a reloaded scene brings destroys itself.
/// </summary>
public class PanelReward : MonoBehaviour
{
    public static PanelReward Instance;
    public Text txt_title;
    public Text txt_com;
    public Text txt_btnTxt;
    public GameObject _panelReward;
    UnityAction closeMeth;
    void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }
    void OnEnable()
    {
        
    }
    void Start()
    {
        
    }
    void Update()
    {
        
    }



    /// <summary>
    /// 设置数据信息
    /// </summary>
    public void SetMsgInfo( string title ,string com ,string btntxt = "" ,UnityAction callBack = null)
    {
        // The panel is shown and hidden by scale, not by activating the object, so it stays active
        // throughout.
        _panelReward.transform.localScale = Vector3.one;
        txt_title.text = title;
        txt_com.text = com;
        // An empty btntxt falls back to the default button label.
        txt_btnTxt.text = (btntxt == "") ? "领取" : btntxt;
        
        // Each call replaces the previous callback, so only the latest one runs on close.
        closeMeth = callBack;
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void Btn_Close()
    {
        _panelReward.transform.localScale = Vector3.zero;
        // The panel is hidden before the callback runs. A null callback is skipped.
        closeMeth?.Invoke();
    }
}
