/*
 * Resolves a vehicle's combat stats from its saved upgrade level. Start reads the level stored
 * under the key for the chosen vehicle type, then fills Health, BulletDamage and ShootingSpeed
 * from a fixed per-level table that VehicleController copies one second after it starts.
 */
using UnityEngine;

public class VehicleSpecfication : MonoBehaviour
{
    public Vehicles _vehicle;
    public float Health, MoveSpeed, BulletDamage, ShootingSpeed;

    public  float   _carHealth, _carMoveSpeed, _carBulletDamage, _carShootingSpeed;
    [Header("Car Vehicle")]
    public  float   _carMaxHealth = 300, _carMaxMoveSpeed = 5, _carMaxBulletDamage = 20, _carMaxShootingSpeed = 0.8f;
    public int _carLevel;
    void Start()
    {
        SetCarVehicle();
    }
    /// <summary>
    /// A missing key is written as level 0, which is the same key and starting value that
    /// VehicleSystem.UpdateVehicle later increments.
    /// </summary>
    void SetCarVehicle()
    {
        if(_vehicle == Vehicles.YellowCar)
        {
            if(PlayerPrefs.HasKey("YellowCarVehicle"))
            {
                _carLevel = PlayerPrefs.GetInt("YellowCarVehicle");
            }else
            {
                _carLevel = 0 ;
                PlayerPrefs.SetInt("YellowCarVehicle",0);
            }  
            YellowCarVehicleSpec();
        }
        else if (_vehicle ==  Vehicles.BlackCar)
        {
            if(PlayerPrefs.HasKey("BlackCarVehicle"))
            {
                _carLevel = PlayerPrefs.GetInt("BlackCarVehicle");
            }else
            {
                _carLevel = 0 ;
                PlayerPrefs.SetInt("BlackCarVehicle",0);
            }  
            BlackCarVehicleSpec();
        }
    }
    /// <summary>
    /// Levels 0 and 1 give the same stats, and a level outside 0 to 5 leaves every value unchanged.
    /// ShootingSpeed is the number of seconds between shots, so lower is faster, and speed is
    /// written to _carMoveSpeed rather than MoveSpeed. For example, level 3 gives 160 health, 12
    /// damage and a shot every 1.4 s.
    /// </summary>
    public void YellowCarVehicleSpec()
    {
        if(_carLevel == 0)
        {
            Health = 120 ;
            _carMoveSpeed = 2.5f;
            BulletDamage = 8;
            ShootingSpeed = 1.5f ;
            return;
        }else if(_carLevel == 1)
        {
            Health = 120 ;
            _carMoveSpeed = 2.5f;
            BulletDamage = 8;
            ShootingSpeed = 1.5f ;
            return;
        }
        else if(_carLevel == 2)
        {
            Health = 140 ;
            _carMoveSpeed = 2.5f;
            BulletDamage = 10;
            ShootingSpeed = 1.4f ;
            return;
        }
        else if(_carLevel == 3)
        {
            Health = 160 ;
            _carMoveSpeed = 3f;
            BulletDamage = 12;
            ShootingSpeed = 1.4f ;
            return;
        }
        else if(_carLevel == 4)
        {
            Health = 180 ;
            _carMoveSpeed = 3.4f;
            BulletDamage = 13f;
            ShootingSpeed = 1.3f ;
            return;
        }
        else if(_carLevel == 5)
        {
            Health = 200 ;
            _carMoveSpeed = 4f;
            BulletDamage = 15;
            ShootingSpeed = 1.2f ;
            return;
        }
    }
    /// <summary>
    /// Same layout as the yellow table with higher values; level 5 reaches 300 health, 20 damage
    /// and a shot every 0.8 s.
    /// </summary>
    public void BlackCarVehicleSpec()
    {
        if(_carLevel == 0)
        {
            Health = 200 ;
            _carMoveSpeed = 2.5f;
            BulletDamage = 10;
            ShootingSpeed = 1.5f;
            return;
        }else if(_carLevel == 1)
        {
            Health = 200 ;
            _carMoveSpeed = 2.5f;
            BulletDamage = 10;
            ShootingSpeed = 1.5f;
            return;
        }
        else if(_carLevel == 2)
        {
            Health = 230 ;
            _carMoveSpeed = 3.5f;
            BulletDamage = 13;
            ShootingSpeed = 1.3f;
            return;
        }
        else if(_carLevel == 3)
        {
            Health = 250 ;
            _carMoveSpeed = 4.4f;
            BulletDamage = 15;
            ShootingSpeed = 1.3f;
            return;
        }
        else if(_carLevel == 4)
        {
            Health = 280 ;
            _carMoveSpeed = 4.6f;
            BulletDamage = 17f;
            ShootingSpeed = 1.1f;
            return;
        }
        else if(_carLevel == 5)
        {
            Health = 300 ;
            _carMoveSpeed = 5;
            BulletDamage = 20;
            ShootingSpeed = .8f ;
            return;
        }
    }
}
