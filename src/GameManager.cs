using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle scene: the shared spawn points pool, the player's troop prefabs and start points, and
/// the armed throwable that the next left click launches.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static bool boo_WatchAd;
    public float _spawnPoints;
    public Text _spawnPointsText;
    public GameObject[] _spawnPointsTeam01;
    public GameObject[] _troopListTeam01;
    public bool _maskOn;
    public GameObject _pointerRange;
    public bool _throwableSelected;
    public ThrowableObject _throwableObject;
    // One prefab for each ThrowableObject, in its order.
    public GameObject[] _throwableList;
    public AudioSource _clickSound;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        SetupGameUI();
        if (_throwableSelected && Input.GetMouseButtonDown(0))
        {
            Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Instantiate(_throwableList[(int)_throwableObject], new Vector3(target.x, target.y, 0), Quaternion.identity);
            _pointerRange.SetActive(false);
            _throwableSelected = false;
        }
    }

    public int GetTotalCoin()
    {
        return PlayerPrefs.GetInt("TotalCoin");
    }

    public void SetupGameUI()
    {
        _spawnPointsText.text = _spawnPoints.ToString();
    }

    public void playSFX()
    {
        _clickSound.Play();
    }

    /// <summary>
    /// Watch-ad button: a rewarded video watched to the end adds UnityAdsManager's spawn points.
    /// </summary>
    public void WatchAd()
    {
        boo_WatchAd = true;
        UnityAdsManager.instance.ShowRewardedVideo();
    }
}
