/*
 * Backs one spawn button for the player's team. Each frame it copies GameManager's shared spawn
 * point total and enables the button only when that total covers this button's cost,
 * _spawnPointsTroop. The ground troop methods pick a random Team01 spawn point, create the prefab
 * at a fixed index of _troopListTeam01 under that point, take the cost, refresh the game UI and
 * lock the button for 2.5 seconds. The two jet methods spend nothing here; they switch GameManager
 * into throwable targeting and lock the button. _justSpawned suspends the per-frame button update
 * while a lock holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TroopsSpawn : MonoBehaviour
{
    /// <summary>
    /// Local copy of GameManager's total, refreshed every Update and right after a spawn.
    /// </summary>
    [SerializeField] private float _spawnPoints;
    /// <summary>
    /// Cost used only to enable the button; the spawn methods charge their SpawnPoint argument
    /// instead, so the two must match in the Inspector.
    /// </summary>
    [SerializeField] private float _spawnPointsTroop;
    [SerializeField] private int _heavySpawnPoints;
    private Button _spawnButton;
    public bool _justSpawned;

    private void Start()
    {
        _spawnButton = GetComponent<Button>();
    }
    private void Update()
    {
        _spawnPoints = GameManager.Instance._spawnPoints;
        UpdateButton();
    }
    /// <summary>
    /// Example: with a cost of 30, a total of 25 disables the button and a total of 30 or more
    /// enables it; nothing changes while _justSpawned is set.
    /// </summary>
    private void UpdateButton()
    {
        if (!_justSpawned)
        {
            if (_spawnPointsTroop > _spawnPoints)
            {
                _spawnButton.interactable = false;
            }
            else
            {
                _spawnButton.interactable = true;
            }
        }
    }
    public void ButtonStatus()
    {
        _spawnButton.interactable = false;
        _justSpawned = true;
        StartCoroutine(UpdateButtonStatus());
    }
    /// <summary>
    /// After 2.5 seconds control goes back to UpdateButton. The early re-enable happens only if
    /// GameManager's total has grown past the cached copy; otherwise the next Update decides.
    /// </summary>
    IEnumerator UpdateButtonStatus()
    {
        yield return new WaitForSeconds(2.5f);
        _justSpawned = false;

        if (GameManager.Instance._spawnPoints > _spawnPoints)
        {
            _spawnButton.interactable = true;
        }
    }

    /// <summary>
    /// Prefab index 0. The random spawn point is picked before the cost check, and nothing spawns
    /// when the cached total is below SpawnPoint, for example 20 points against a cost of 25.
    /// </summary>
    public void SpawnTroopPistol(int SpawnPoint)
    {
        // Clears the throwable selection that the jet methods set.
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            // The integer Random.Range above excludes the array length, so every spawn point can
            // be chosen; the new troop becomes a child of it.
            Instantiate(GameManager.Instance._troopListTeam01[0], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            // The cost is taken from the shared total and the local copy is synced at once, so a
            // second press in the same frame already sees the reduced amount.
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 1.
    /// </summary>
    public void SpawnTroopShotGun(int SpawnPoint)
    {
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[1], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 2.
    /// </summary>
    public void SpawnTroopSMG(int SpawnPoint)
    {
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[2], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 3.
    /// </summary>
    public void SpawnTroopCrossbow(int SpawnPoint)
    {
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[3], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 4.
    /// </summary>
    public void SpawnTroopBazooka(int SpawnPoint)
    {
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[4], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 5.
    /// </summary>
    public void SpawnTroopSniper(int SpawnPoint)
    {
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[5], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 6.
    /// </summary>
    public void SpawnTroopTaser(int SpawnPoint)
    {
        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[6], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Same flow as SpawnTroopPistol, with prefab index 7.
    /// </summary>
    public void SpawnTroopFlame(int SpawnPoint)
    {

        GameManager.Instance._throwableSelected = false;
        GameObject _randomPoint = GameManager.Instance._spawnPointsTeam01[Random.Range(0, GameManager.Instance._spawnPointsTeam01.Length)];
        if (_spawnPoints >= SpawnPoint)
        {
            Instantiate(GameManager.Instance._troopListTeam01[7], _randomPoint.transform.position, transform.rotation).transform.SetParent(_randomPoint.transform);
            GameManager.Instance._spawnPoints = GameManager.Instance._spawnPoints - SpawnPoint;
            _spawnPoints = GameManager.Instance._spawnPoints;
            GameManager.Instance.SetupGameUI();
            ButtonStatus();
        }
    }
    /// <summary>
    /// Spawns and charges nothing. If the cached total covers SpawnPoint, it turns on throwable
    /// mode, shows GameManager's range pointer with its sprite hidden, selects the jet type and
    /// locks the button. Unlike ButtonStatus it starts no timer to clear _justSpawned, so the
    /// button stays locked until _justSpawned is cleared elsewhere.
    /// </summary>
    public void SpawnTroopJet(int SpawnPoint)
    {
        if (_spawnPoints >= SpawnPoint)
        {
            GameManager.Instance._throwableSelected = true;
            GameManager.Instance._pointerRange.SetActive(true);
            GameManager.Instance._pointerRange.GetComponent<SpriteRenderer>().enabled = false;
            GameManager.Instance._throwableObject = ThrowableObject.JetPlane;
            _justSpawned = true;
            _spawnButton.interactable = false;
        }
    }
    /// <summary>
    /// Same as SpawnTroopJet, but selects ShooterJet.
    /// </summary>
    public void SpawnTroopShooterJet(int SpawnPoint)
    {
        if (_spawnPoints >= SpawnPoint)
        {
            GameManager.Instance._throwableSelected = true;
            GameManager.Instance._pointerRange.SetActive(true);
            GameManager.Instance._pointerRange.GetComponent<SpriteRenderer>().enabled = false;
            GameManager.Instance._throwableObject = ThrowableObject.ShooterJet;
            _justSpawned = true;
            _spawnButton.interactable = false;
        }
    }
}
