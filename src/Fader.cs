using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the fade-out animation, then loads the named scene.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;
    public Animator _animator;
    public float _fadeTime = 1f;

    void Awake()
    {
        Instance = this;
    }

    public void FadeOut(string sceneName)
    {
        StartCoroutine(FadeAndLoad(sceneName));
    }

    IEnumerator FadeAndLoad(string sceneName)
    {
        _animator.SetBool("FadeOut", true);
        yield return new WaitForSeconds(_fadeTime);
        SceneManager.LoadScene(sceneName);
    }
}
