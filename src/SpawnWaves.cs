/*
 * Spawns enemy troops in endless waves at randomly chosen spawn points. Start sets how many troop
 * prefabs can be picked, based on saved counts. SetUp01 must collect the spawn points by tag
 * before SetUp starts the coroutine, because with an empty array the index lookup fails. Each wave
 * places hazardCount troops spawnWait seconds apart, then waits waveWait seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class SpawnWaves : MonoBehaviour
{

    public GameObject[] _team02Troops;
    public int hazardCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;

    public GameObject[] spawnPoints;

    public int _unlockedTroops;



    void Start()
	{
        // Uses "EnemyUnlocked" when it is saved and otherwise "UnlockedTroopsCount". The value is
        // the exclusive upper bound for prefab picks, so 3 draws indices 0 to 2, and it must not
        // exceed the length of _team02Troops.
        if (!PlayerPrefs.HasKey("EnemyUnlocked"))
        {
            _unlockedTroops = PlayerPrefs.GetInt("UnlockedTroopsCount");
        }
        else
        {
            _unlockedTroops = PlayerPrefs.GetInt("EnemyUnlocked");
        }
	}

    public void SetUp01()
    {
        spawnPoints = GameObject.FindGameObjectsWithTag("Team02StartPoints");
    }
    public void SetUp()
    {
       StartCoroutine(SpawnWavesOfTroops());
    }
    IEnumerator SpawnWavesOfTroopsBot()
    {
        yield return new WaitForSeconds(startWait);

        while (true)
        {
            for (int i = 0; i < hazardCount; i++)
            {
                int random = Random.Range(0, spawnPoints.Length);
                GameObject _troop = Instantiate(_team02Troops[Random.Range(0, _unlockedTroops)], spawnPoints[random].transform.position, Quaternion.Euler(0, 180, 0));
                _troop.transform.SetParent(spawnPoints[random].transform);
                yield return new WaitForSeconds(spawnWait);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }

    IEnumerator SpawnWavesOfTroops()
    {
        yield return new WaitForSeconds(startWait);

        while (true)
        {
            for (int i = 0; i < hazardCount; i++)
            {
                int random = Random.Range(0, spawnPoints.Length);
                // Rotated 180° about Y to face the other way, and parented to its spawn point so
                // it moves and is destroyed along with it.
                GameObject _troop = Instantiate(_team02Troops[Random.Range(0, _unlockedTroops)], spawnPoints[random].transform.position, Quaternion.Euler(0, 180, 0));
                _troop.transform.SetParent(spawnPoints[random].transform);
                yield return new WaitForSeconds(spawnWait);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }

}
