/*
 * Shows a timed message: SetCom writes the text, sets the object back to full scale and restarts
 * the timer. Update then shrinks the object to zero scale once the timer passes endTime, which
 * hides the message while the object stays active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Tip : MonoBehaviour
{
    public static Tip _instance;
    public Text txt_com;
    public float endTime;
    float f_time;
    /// <summary>
    /// When nothing is cached, searches the scene for a Tip and caches it; FindObjectOfType returns
    /// null if no Tip exists.
    /// </summary>
    public static Tip Instance
    {
        get
        {//可以为空的单例模式
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(Tip)) as Tip;
            }

            return _instance;
        }
    }
    void Awake()
    {//只有一个时直接使用，几个时用单例模式
        if (_instance == null)
            _instance = FindObjectOfType(typeof(Tip)) as Tip;
    }
    void Start()
    {
    }

    void Update()
    {
        // After hiding, f_time starts again from 0, so zero scale is reapplied every endTime
        // seconds until the next SetCom.
        if (f_time > endTime)
        {
            f_time = 0;
            transform.localScale = Vector3.zero;
        }
        else
        {
            f_time += Time.deltaTime;
        }
    }

    public void SetCom(string com)
    {
        transform.localScale = Vector3.one;
        txt_com.text = com;
        f_time = 0;
    }
}
