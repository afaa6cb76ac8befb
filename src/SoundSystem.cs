/*
 * Adds PlaySound to the Button on the same object. PlaySound plays a click effect through the
 * manager for the active scene: MenuManager at build index 1, GameManager at index 2, and nothing
 * in any other scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SoundSystem : MonoBehaviour
{
    Button _pressButton;
    void Start()
    {
        _pressButton = GetComponent<Button>();
        _pressButton.onClick.AddListener(PlaySound);
    }

    public void PlaySound()
    {
        var currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        int sceneIndex = currentScene.buildIndex;

        switch (sceneIndex)
        {
            case 1:
                MenuManager.Instance.playSFX();
                break;
            case 2:
                GameManager.Instance.playSFX();
                break;
        }
    }
}
