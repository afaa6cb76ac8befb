/*
 * Runs a click-through tutorial as a chain of panels, where each left mouse press in Update
 * advances one step by hiding the current panel and showing the next. The _step01 to _step09 flags
 * mark which panel is up. Each StepNN method clears the previous flag and sets its own, so only
 * one flag is true at a time. Start switches the tutorial on only when LevelManager reports
 * tutorial mode, and Step10 ends it by fading out to the Menu scene.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;
    public bool _tutorialPlaying, _cameraReady;
    public bool _step01, _step02, _step03, _step04, _step05, _step06, _step07, _step08, _step09;
    public GameObject _tutorialCanvas, _tutorialDeploy, _tutorialDogtag, _tutorialSpell, _tutorialwatchAd, _tutorialLockUnlock,_tutorialForward,_tutorialSlide,_tutorialReady;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // In tutorial mode the level gets the multiplayer background and 5 bot waves; otherwise no
        // step flag is set, so clicks in Update do nothing.
        if(LevelManager.Instance._tutorial)
        {
            LevelManager.Instance.SetUpMultiplayerBackground();
            LevelManager.Instance.SetBotWaves(5);
            _tutorialPlaying = true;
            _tutorialCanvas.SetActive(true);
            _step01 = true;
        }
        else
        {
            _tutorialPlaying = false;
            _tutorialCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// The else-if chain acts only on the first true flag, so one click moves exactly one step:
    /// with _step03 set, a click runs Step04, which clears _step03 and sets _step04.
    /// </summary>
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
           if(_step01 == true)
           {
               Step02();
           }
           else if(_step02 == true)
           {
               Step03();
           }
           else if(_step03 == true)
           {
               Step04();
           }
            else if(_step04 == true)
            {
                Step05();
            }
            else if(_step05 == true)
            {
                Step06();
            }
            else if(_step06 == true)
            {
                Step07();
            }
            else if(_step07 == true)
            {
                Step08();
            }
            else if(_step08 == true)
            {
                Step09();
            }
            else if(_step09 == true)
            {
                Step10();
            }
        }
    }
    public void Step02()
    {
        _tutorialDeploy.SetActive(false);
        _tutorialDogtag.SetActive(true);
        _step02 = true;
        _step01 = false;
    }
    public void Step03()
    {  
        _tutorialDogtag.SetActive(false);
        _tutorialSpell.SetActive(true);
        _step02 = false;
        _step03 = true;
       
    }
     public void Step04()
    {
        _tutorialSpell.SetActive(false);
        _tutorialwatchAd.SetActive(true);
        _step03 = false;
        _step04 = true;
    }
     public void Step05()
    {
        _tutorialwatchAd.SetActive(false);
        _tutorialLockUnlock.SetActive(true);
        _step04 = false;
        _step05 = true;        
    }
    public void Step06()
    {
        _tutorialLockUnlock.SetActive(false);
        _tutorialForward.SetActive(true);
        _step05 = false;
        _step06 = true;
    }
    public void Step07()
    {
        _tutorialForward.SetActive(false);
        _tutorialSlide.SetActive(true);
        // _cameraReady is raised and CameraController sets up the camera at the same step that the
        // slide panel appears.
        _cameraReady = true;
        CameraController.Instance.SetUpCamera();
        _step06 = false;
        _step07 = true;
    }
    public void Step08()
    {
        _tutorialForward.SetActive(false);
        _tutorialSlide.SetActive(true);     
        _step07 = false;
        _step08 = true;
    }
    public void Step09()
    {
        _tutorialSlide.SetActive(false);
        _tutorialReady.SetActive(true);
        _step08 = false;
        _step09 = true;
    }
    public void Step10()
    {
        _tutorialReady.SetActive(false);
        Fader.Instance.FadeOut("Menu");
    }
}
