using UnityEngine;

/// <summary>
/// Battle level: starts the enemy waves, counts kills and deaths, and holds the level's coin
/// reward.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    public SpawnWaves _spawnWaves;
    public GameObject _multiplayerBackground;
    public bool _tutorial;
    public int _coinReward;
    public int _kills, _deaths;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The tutorial starts its own bot waves through SetBotWaves.
        if (!_tutorial)
        {
            _spawnWaves.SetUp01();
            _spawnWaves.SetUp();
        }
    }

    public void KillCount()
    {
        _kills++;
    }

    public void DeathCount()
    {
        _deaths++;
    }

    public void SetUpMultiplayerBackground()
    {
        _multiplayerBackground.SetActive(true);
    }

    public void SetBotWaves(int count)
    {
        _spawnWaves.hazardCount = count;
        _spawnWaves.SetUp01();
        _spawnWaves.StartCoroutine("SpawnWavesOfTroopsBot");
    }
}
