using UnityEngine;

/// <summary>
/// Vehicle levels for the menu, saved under "YellowCarVehicle" and "BlackCarVehicle", and each
/// car's stats at its level, taken from VehicleSpecfication's per-level tables.
/// </summary>
public class TroopsSpecs : MonoBehaviour
{
    public static TroopsSpecs Instance;
    public VehicleSpecfication _vehicleSpecfication;
    public int _yellowCarLevel, _blackCarLevel;
    public float _yellowCarHealth, _yellowCarMoveSpeed, _yellowCarBulletDamage, _yellowCarShootingSpeed;
    public float _yellowCarMaxHealth, _yellowCarMaxMoveSpeed, _yellowCarMaxBulletDamage, _yellowCarMaxShootingSpeed;
    public float _blackCarHealth, _blackCarMoveSpeed, _blackCarBulletDamage, _blackCarShootingSpeed;
    public float _blackCarMaxHealth, _blackCarMaxMoveSpeed, _blackCarMaxBulletDamage, _blackCarMaxShootingSpeed;

    void Awake()
    {
        Instance = this;
        _yellowCarLevel = PlayerPrefs.GetInt("YellowCarVehicle");
        _blackCarLevel = PlayerPrefs.GetInt("BlackCarVehicle");
    }

    void Start()
    {
        SetStats();
    }

    void Update()
    {
        // Levels change on upgrade, so the stats follow them every frame.
        SetStats();
    }

    void SetStats()
    {
        _vehicleSpecfication._carLevel = _yellowCarLevel;
        _vehicleSpecfication.YellowCarVehicleSpec();
        _yellowCarHealth = _vehicleSpecfication.Health;
        _yellowCarMoveSpeed = _vehicleSpecfication._carMoveSpeed;
        _yellowCarBulletDamage = _vehicleSpecfication.BulletDamage;
        _yellowCarShootingSpeed = _vehicleSpecfication.ShootingSpeed;

        _vehicleSpecfication._carLevel = _blackCarLevel;
        _vehicleSpecfication.BlackCarVehicleSpec();
        _blackCarHealth = _vehicleSpecfication.Health;
        _blackCarMoveSpeed = _vehicleSpecfication._carMoveSpeed;
        _blackCarBulletDamage = _vehicleSpecfication.BulletDamage;
        _blackCarShootingSpeed = _vehicleSpecfication.ShootingSpeed;

        _yellowCarMaxHealth = _blackCarMaxHealth = _vehicleSpecfication._carMaxHealth;
        _yellowCarMaxMoveSpeed = _blackCarMaxMoveSpeed = _vehicleSpecfication._carMaxMoveSpeed;
        _yellowCarMaxBulletDamage = _blackCarMaxBulletDamage = _vehicleSpecfication._carMaxBulletDamage;
        _yellowCarMaxShootingSpeed = _blackCarMaxShootingSpeed = _vehicleSpecfication._carMaxShootingSpeed;
    }
}
