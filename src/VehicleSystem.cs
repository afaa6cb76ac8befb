/*
 * Drives the vehicle upgrade screen for the two vehicle types. The selected type lives in
 * _vehicle, and every frame Update re-runs that type's setup. The setup moves the info panel,
 * copies current and maximum stats from TroopsSpecs into four sliders and recomputes the upgrade
 * price, after which UpdateVehicleSelection sets which buttons are usable. UpdateVehicle spends
 * MenuManager coins, raises the level in TroopsSpecs and saves it under the key
 * VehicleSpecfication reads, and AddVehicle saves the chosen type as VehicleNo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSystem : MonoBehaviour
{
    public Vehicles _vehicle;
    public Image _currentVehicle, _currentVehicleInfo;
    public GameObject _panelInfoList;
    public List<Sprite> _vehicleSprites;
    public Button _updateButton, _selectButton;
    public Text _updatePriceTxt , _infoText;
    /// <summary>
    /// Coins needed for the selected vehicle's next level, set by the price tables below.
    /// </summary>
    public int _updatePrice; 
    public Slider _damage,_shootingSpeed,_health,_mobility;
    bool _carMaxed;
    /// <summary>
    /// Set once a car reaches level 5; from then on UpdateVehicleSelection leaves its buttons as
    /// the price table set them.
    /// </summary>
    public bool _yelloCarMaxed,_blackCarMaxed;
    public GameObject _infoPanel;
    /// <summary>
    /// Yellow is selected first, so the panel and sliders are filled before the first frame.
    /// </summary>
    void Start()
    {
        YellowCarVehicle();
    }
    /// <summary>
    /// Stores 0 for yellow or 1 for black under VehicleNo and sizes the shown sprite to 400 by 180
    /// or 500 by 180.
    /// </summary>
    public void AddVehicle()
    {
        if(_vehicle == Vehicles.YellowCar)
        {
            _currentVehicle.sprite = _vehicleSprites[0];
            _currentVehicle.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 180);
            PlayerPrefs.SetInt("VehicleNo",0);
        }
        else if(_vehicle == Vehicles.BlackCar)
        {
            _currentVehicle.sprite = _vehicleSprites[1];
            _currentVehicle.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 180);
            PlayerPrefs.SetInt("VehicleNo",1);
        }
    }
    /// <summary>
    /// The price text is written before the type's setup runs, so at level 5 the setup's Max text
    /// replaces it within the same frame. Because the setup runs every frame, slider values follow
    /// TroopsSpecs changes without any extra call.
    /// </summary>
    void Update()
    {
        if(_vehicle == Vehicles.YellowCar)
        {
            _updatePriceTxt.text = "升级 \n" + _updatePrice.ToString();
            YellowCarVehicle();
        }else if(_vehicle == Vehicles.BlackCar)
        {
            _updatePriceTxt.text = "升级 \n" + _updatePrice.ToString();
            BlackCarVehicle();
        }
        UpdateVehicleSelection();
    }
    /// <summary>
    /// The 0.9 s wait lets the Closed animation play before the panel is deactivated; deactivating
    /// it first would cut the animation off.
    /// </summary>
    public void CLose()
    {
        // animate the panel out, then hide it
        _infoPanel.GetComponent<Animator>().SetBool("Closed",true);
        StartCoroutine(CloseInfo());
    }
    IEnumerator CloseInfo()
    {
        yield return new WaitForSeconds(.9f);
        _infoPanel.SetActive(false);
    }
    /// <summary>
    /// Level 0 is treated as not owned, so select stays disabled until the first upgrade. A maxed
    /// car is skipped here, so its disabled update button is not switched back on.
    /// </summary>
    void UpdateVehicleSelection()
    {
        if(_vehicle == Vehicles.YellowCar)
        {
            if(_yelloCarMaxed == false )
            {
                if(TroopsSpecs.Instance._yellowCarLevel == 0)
                {
                    _selectButton.interactable = false;
                    _updateButton.interactable = true;
                }else 
                {
                    _selectButton.interactable = true;
                    _updateButton.interactable = true;
                }
            }
            
        }else if(_vehicle == Vehicles.BlackCar)
        {
            if(_blackCarMaxed == false )
            {
                if(TroopsSpecs.Instance._blackCarLevel == 0)
                {
                    _selectButton.interactable = false;
                    _updateButton.interactable = true;
                }else 
                {
                    _selectButton.interactable = true;
                    _updateButton.interactable = true;
                }
            }
        }
    }

    #region YellowCar
    /// <summary>
    /// Each slider's maxValue is set before its value because a Slider clamps value to its current
    /// range, and a smaller stale maximum would cut the new value.
    /// </summary>
    public void YellowCarVehicle()
    {
        _vehicle = Vehicles.YellowCar;
        _panelInfoList.SetActive(true);
        _infoText.text = "装甲车"; 
        _panelInfoList.GetComponent<RectTransform>().localPosition = new Vector3(-250, -40, 0);
        _currentVehicleInfo.sprite = _vehicleSprites[0];
        _damage.maxValue = TroopsSpecs.Instance._yellowCarMaxBulletDamage; 
        _shootingSpeed.maxValue =TroopsSpecs.Instance._yellowCarMaxShootingSpeed; 
        _health.maxValue = TroopsSpecs.Instance._yellowCarMaxHealth; 
        _mobility.maxValue = TroopsSpecs.Instance._yellowCarMaxMoveSpeed; 
        _damage.value = TroopsSpecs.Instance._yellowCarBulletDamage ;
        _shootingSpeed.value = TroopsSpecs.Instance._yellowCarShootingSpeed ;
        _health.value = TroopsSpecs.Instance._yellowCarHealth ;
        _mobility.value = TroopsSpecs.Instance._yellowCarMoveSpeed ;
        SetYellowCarVehicleValue();
    }
    /// <summary>
    /// Started from UpdateVehicle; the type check runs before the 0.1 s wait, and the sliders are
    /// then re-read from TroopsSpecs after the level change.
    /// </summary>
    IEnumerator YellowCarVehicleTime()
    {
        if(_vehicle == Vehicles.YellowCar)
        {
            yield return new WaitForSeconds(0.1f);
            _damage.maxValue = TroopsSpecs.Instance._yellowCarMaxBulletDamage; 
            _shootingSpeed.maxValue =TroopsSpecs.Instance._yellowCarMaxShootingSpeed; 
            _health.maxValue = TroopsSpecs.Instance._yellowCarMaxHealth; 
            _mobility.maxValue = TroopsSpecs.Instance._yellowCarMaxMoveSpeed; 
            _damage.value = TroopsSpecs.Instance._yellowCarBulletDamage ;
            _shootingSpeed.value = TroopsSpecs.Instance._yellowCarShootingSpeed ;
            _health.value = TroopsSpecs.Instance._yellowCarHealth ;
            _mobility.value = TroopsSpecs.Instance._yellowCarMoveSpeed ;
        }
    } 
    /// <summary>
    /// Each level maps to the price of the next upgrade, so level 2 costs 2000 to reach level 3.
    /// Level 5 sets no price but locks upgrading, keeps select usable and marks the car maxed.
    /// </summary>
    void SetYellowCarVehicleValue()
    {
        if(TroopsSpecs.Instance._yellowCarLevel == 0)
        {
            _updatePrice = 1000;
        }
        else if(TroopsSpecs.Instance._yellowCarLevel == 1 )
        {
            _updatePrice = 1500;
        }
        else if(TroopsSpecs.Instance._yellowCarLevel == 2)
        {
            _updatePrice = 2000;
        }
        else if(TroopsSpecs.Instance._yellowCarLevel == 3 )
        {
            _updatePrice = 2300;
        }
        else if(TroopsSpecs.Instance._yellowCarLevel == 4)
        {
            _updatePrice = 2500;
        }
        else if(TroopsSpecs.Instance._yellowCarLevel == 5)
        {
            _updateButton.interactable = false;
            _selectButton.interactable = true;
            _updatePriceTxt.text = "Max";
             _yelloCarMaxed = true;
        }
    }
    #endregion
    #region BlackCar
    public void BlackCarVehicle()
    {
        _vehicle = Vehicles.BlackCar;
        _panelInfoList.SetActive(true);
        _infoText.text = "重型装甲车";
        _panelInfoList.GetComponent<RectTransform>().localPosition = new Vector3(210, -40, 0);
        _currentVehicleInfo.sprite = _vehicleSprites[1];
        _damage.maxValue = TroopsSpecs.Instance._blackCarMaxBulletDamage; 
        _shootingSpeed.maxValue =TroopsSpecs.Instance._blackCarMaxShootingSpeed; 
        _health.maxValue = TroopsSpecs.Instance._blackCarMaxHealth; 
        _mobility.maxValue = TroopsSpecs.Instance._blackCarMaxMoveSpeed; 
        _damage.value = TroopsSpecs.Instance._blackCarBulletDamage ;
        _shootingSpeed.value = TroopsSpecs.Instance._blackCarShootingSpeed ;
        _health.value = TroopsSpecs.Instance._blackCarHealth ;
        _mobility.value = TroopsSpecs.Instance._blackCarMoveSpeed ;
        SetBlackCarVehicleValue();
    }
    IEnumerator BlackCarVehicleTime()
    {
        if(_vehicle == Vehicles.BlackCar)
        {
            yield return new WaitForSeconds(0.1f);
            _damage.maxValue = TroopsSpecs.Instance._blackCarMaxBulletDamage; 
            _shootingSpeed.maxValue =TroopsSpecs.Instance._blackCarMaxShootingSpeed; 
            _health.maxValue = TroopsSpecs.Instance._blackCarMaxHealth; 
            _mobility.maxValue = TroopsSpecs.Instance._blackCarMaxMoveSpeed; 
            _damage.value = TroopsSpecs.Instance._blackCarBulletDamage ;
            _shootingSpeed.value = TroopsSpecs.Instance._blackCarShootingSpeed ;
            _health.value = TroopsSpecs.Instance._blackCarHealth ;
            _mobility.value = TroopsSpecs.Instance._blackCarMoveSpeed ;
        }
    }
    /// <summary>
    /// Same scheme as the yellow table with higher prices, from 1500 at level 0 to 3000 at level 4.
    /// </summary>
    void SetBlackCarVehicleValue()
    {
        if(TroopsSpecs.Instance._blackCarLevel == 0)
        {
            _updatePrice = 1500;
        }
        else if(TroopsSpecs.Instance._blackCarLevel == 1 )
        {
            _updatePrice = 2000;
        }
        else if(TroopsSpecs.Instance._blackCarLevel == 2)
        {
            _updatePrice = 2500;
        }
        else if(TroopsSpecs.Instance._blackCarLevel == 3 )
        {
            _updatePrice = 2700;
        }
        else if(TroopsSpecs.Instance._blackCarLevel == 4)
        {
            _updatePrice = 3000;
        }
        else if(TroopsSpecs.Instance._blackCarLevel == 5)
        {
             _updateButton.interactable = false;
            _selectButton.interactable = true;
            _updatePriceTxt.text = "Max";
            _blackCarMaxed = true;

        }
        Debug.Log(_updatePrice.ToString() + "======" + TroopsSpecs.Instance._blackCarLevel.ToString());
    }
    #endregion
    
    /// <summary>
    /// Coins are deducted only after the coin check passes. With 1200 coins and yellow at level 0,
    /// 1000 is taken, the level becomes 1 and is saved, the price becomes 1500 and the coin display
    /// refreshes. There is no level check here, so level 5 is held only by the disabled update
    /// button. With too few coins the no-coin popup is shown and nothing else changes.
    /// </summary>
    public void UpdateVehicle()
    {
        if(MenuManager.Instance._totalCoin >= _updatePrice)
        {
            MenuManager.Instance._totalCoin -= _updatePrice;
            if(_vehicle == Vehicles.YellowCar)
            {
                TroopsSpecs.Instance._yellowCarLevel += 1;
                PlayerPrefs.SetInt("YellowCarVehicle",TroopsSpecs.Instance._yellowCarLevel);
                SetYellowCarVehicleValue();
                StartCoroutine(YellowCarVehicleTime());
                MenuManager.Instance.SetTotalCoin();
            }
            else if(_vehicle == Vehicles.BlackCar)
            {
               TroopsSpecs.Instance._blackCarLevel += 1;
                PlayerPrefs.SetInt("BlackCarVehicle",TroopsSpecs.Instance._blackCarLevel);
                SetBlackCarVehicleValue();
                StartCoroutine(BlackCarVehicleTime());
                MenuManager.Instance.SetTotalCoin();
            }
        }else
        {
            MenuManager.Instance.NoCoinPopUp();
        } 
    }
}
