/*
 * Counts scaled time each frame and loads the scene at build index 1 once MaxTime seconds (2 by
 * default) have passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartManager : MonoBehaviour
{
    public float MaxTime = 2.0f;
    private float t_time;
    void Start()
    {

    }
    void Update()
    {
        if(t_time >= MaxTime)
        {
            SceneManager.LoadScene(1);
        }
        else
            t_time += Time.deltaTime;
    }
}
