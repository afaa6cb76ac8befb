/*
 * Drives a level-select panel for one of nine scenes. Each SceneNNOpen call reads that scene's
 * saved unlock count from PlayerPrefs, or uses 1 when none is saved, and passes it to Setup
 * through the shared _levelUnlocked field. Setup then enables the matching buttons and shows their
 * unlocked sprites. SetLevel stores the chosen level under "LevelSelected" and marks it, so it
 * relies on an earlier open call having set _levelUnlocked. Close only sets a flag on the
 * animator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class MissionDetails : MonoBehaviour
{
    /// <summary>
    /// Parallel to _levelsButton: entry i is the image of level i+1, and Setup and SetLevel index
    /// both lists with the same number, so their Inspector order must match.
    /// </summary>
    public List<Image> _levelsImg;
    public List<Button> _levelsButton;
    /// <summary>
    /// Sprites per level index: _unlocked is what Setup shows for an open level, and _selected is
    /// what SetLevel shows for the chosen one.
    /// </summary>
    public List<Sprite> _unlocked, _selected;
    /// <summary>
    /// Shared by the open calls, Setup and SetLevel. It holds the count of open levels for the
    /// scene opened last, not a level number, and keeps that value until another SceneNNOpen call
    /// replaces it.
    /// </summary>
    public int _levelUnlocked;
    /// <summary>
    /// Set in Start from the "SceneUnlocked" key; PlayerPrefs.GetInt returns 0 when that key was
    /// never saved.
    /// </summary>
    public int SceneIndex;
    public Animator _animator;

    public void Close()
    {
        // Only sets the "Closed" parameter; what the panel does next depends on the animator
        // controller's transitions.
        _animator.SetBool("Closed", true);
    }
    /// <summary>
    /// Scene keys are zero-based: Scene01Open reads "LevelUnlocked0" and Scene09Open reads
    /// "LevelUnlocked8". When no key is saved, the scene opens with one level, so only its first
    /// level is playable.
    /// </summary>
    public void Scene01Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked0"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked0");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
        // Reads the key again instead of _levelUnlocked, so with no saved key this logs 0 even
        // though the panel was set up with 1.
        Debug.Log("Unlocked" + PlayerPrefs.GetInt("LevelUnlocked0").ToString());
    }

    /// <summary>
    /// Same steps as Scene01Open with the key "LevelUnlocked1"; of the open calls, only Scene01Open
    /// logs.
    /// </summary>
    public void Scene02Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked1"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked1");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene03Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked2"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked2");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene04Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked3"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked3");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene05Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked4"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked4");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene06Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked5"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked5");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene07Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked6"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked6");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene08Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked7"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked7");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }
    public void Scene09Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked8"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked8");
        }
        else
        {
            _levelUnlocked = 1;
        }
        Setup();
    }

    /// <summary>
    /// Opens the first _levelUnlocked levels: a value of n enables buttons 0 to n-1 and gives them
    /// their unlocked sprites. For example, 3 opens indices 0, 1 and 2. Values of 10 or more open
    /// all ten, and 0 or below opens none. Every button is disabled first, so a panel reopened for
    /// another scene keeps no level of the last one open; the sprites are not set back. Both lists
    /// need at least min(n, 10) entries.
    /// </summary>
    public void Setup()
    {
        foreach (Button button in _levelsButton)
        {
            button.interactable = false;
        }
        // Branches go from the highest threshold down and the first match wins. With 4, the tests
        // for 10 down to 5 fail and the >= 4 branch opens indices 0 to 3.
        if (_levelUnlocked >= 10)
        {
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
            _levelsImg[7].sprite = _unlocked[7];
            _levelsImg[8].sprite = _unlocked[8];
            _levelsImg[9].sprite = _unlocked[9];

            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsButton[7].interactable = true;
            _levelsButton[8].interactable = true;
            _levelsButton[9].interactable = true;

        }
        else if (_levelUnlocked >= 9)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsButton[7].interactable = true;
            _levelsButton[8].interactable = true;

            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
            _levelsImg[7].sprite = _unlocked[7];
            _levelsImg[8].sprite = _unlocked[8];
        }
        else if (_levelUnlocked >= 8)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsButton[7].interactable = true;

            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
            _levelsImg[7].sprite = _unlocked[7];
        }
        else if (_levelUnlocked >= 7)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;

            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
        }
        else if (_levelUnlocked >= 6)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;

            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
        }
        else if (_levelUnlocked >= 5)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;

            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
        }
        else if (_levelUnlocked >= 4)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;

            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];

        }
        else if (_levelUnlocked >= 3)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;


            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];


        }
        else if (_levelUnlocked >= 2)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;


            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];



        }
        else if (_levelUnlocked >= 1)
        {
            // Reached for a value of exactly 1, which is also the default an open call uses when
            // its scene has no saved key.
            _levelsButton[0].interactable = true;


            _levelsImg[0].sprite = _unlocked[0];



        }

    }

    /// <summary>
    /// Start runs once for this component, so a "SceneUnlocked" value saved later in the session is
    /// not read again here.
    /// </summary>
    void Start()
    {
        SceneIndex = PlayerPrefs.GetInt("SceneUnlocked");
    }

    /// <summary>
    /// Level is 1-based: SetLevel(3) stores 3 and gives _levelsImg[2] the sprite _selected[2].
    /// Setup runs first, so an open level that was marked before goes back to its unlocked sprite
    /// before the new one is marked. A Level below 1 or beyond the list sizes throws when indexing.
    /// </summary>
    public void SetLevel(int Level)
    {
        // Uses _levelUnlocked from the last SceneNNOpen call; if there was none, the field keeps
        // its Inspector value.
        Setup();
        // SetInt only changes the stored value; this method neither calls PlayerPrefs.Save nor
        // loads a scene.
        PlayerPrefs.SetInt("LevelSelected", Level);
        int index = Level - 1;
        _levelsImg[index].sprite = _selected[index];
    }
}
