/*
 * Moves one vehicle along its waypoints, shoots at whatever target VehicleDetection assigns, and
 * ends the round through Lose once it has arrived with no health left. Start detaches the start
 * and end markers and puts the end marker in the second waypoint slot. One second later it copies
 * health, damage and shot interval from VehicleSpecfication. Update moves the vehicle until the
 * waypoint index passes the last entry and runs the shot timer while _enemy is set, while Damage
 * lowers health from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class VehicleController : MonoBehaviour
{
    [SerializeField] private Transform[] waypoints;
    public float _moveSpeed;
    int waypointIndex;
    public VehicleSpecfication _vehicleSpecfication;
    public Transform _enemy;
    public GameObject projectile;
    public Transform[] _damagePoint;
    public Transform _bulletPosition;
    public ParticleSystem _muzzle;
    public AudioSource _shootSound;
    public float _bulletDamage, timeBtwShots, _health;
    public Slider _healthSlider;
    public SpriteRenderer _vehicleImage;
    public Sprite _destroyedSprits;
    public GameObject _startpoint, _endPoint;
    public bool _vehicleReached = false;
    Animator _animator;
    public bool Destroyed;

    void Start() 
    {   
        // Unparenting keeps the markers fixed in the world while the vehicle's own transform
        // moves; the waypoints array needs at least two slots for the assignment below.
        _startpoint.transform.SetParent(null);
        _endPoint.transform.SetParent(null);
        //use the end point as the second waypoint
        waypoints[1]= _endPoint.transform;
        _animator = GetComponent<Animator>();
        StartCoroutine(GetStat());  
    }
     /// <summary>
     /// Until this runs, health, damage and shot interval keep their field values, and the slider
     /// range is set only after the one-second wait.
     /// </summary>
     IEnumerator GetStat()
    {
        yield return new WaitForSeconds(1f);
        _health = _vehicleSpecfication.Health;
        _bulletDamage = _vehicleSpecfication.BulletDamage;
        timeBtwShots = _vehicleSpecfication.ShootingSpeed;
        _healthSlider.maxValue = _health;
        _healthSlider.value = _health;
    }
    public void Damage(float Damage)
    {
        _health -= Damage;
        _healthSlider.value = _health;
    }
    void Update()
    {
        // Health at or below zero counts only once the vehicle has arrived; Destroyed then stops
        // all movement and shooting for good.
        if(_vehicleReached==true && Destroyed == false && _health <= 0)
        {
            Destroyed = true;
            ShowDestroyed();
            Lose.instance.Lost();
        }
        else
        {
            if(Destroyed == false)
            {
                if(_enemy != null)
                {
                    UpdateShootTime();
                }
                // waypointIndex equals Length once the last waypoint is hit. From then on
                // VehicleReached runs every frame.
                if(waypointIndex == waypoints.Length)
                {
                    _vehicleReached=true;
                    VehicleReached();
                }else
                {
                    Move();
                }
            }
        }
    }
    void ShowDestroyed()
    {
        _vehicleImage.sprite = _destroyedSprits;
        _healthSlider.gameObject.SetActive(false);
    }
    void VehicleReached()
    {
        if(_vehicleReached == true)
        {
            _animator.SetBool("Reached",true);
        }
    }
    /// <summary>
    /// The interval counts down by frame time and resets on each shot, so with ShootingSpeed 1.5
    /// the vehicle fires about once every 1.5 seconds while a target is set.
    /// </summary>
    void UpdateShootTime()
    {
        if(timeBtwShots <= 0)
        {   
            _muzzle.Play();
            _shootSound.Play();
            GameObject projectileInst = Instantiate(projectile, _bulletPosition.position, _bulletPosition.rotation);
            // Set damage
            projectileInst.GetComponent<Projectile>()._damage = _bulletDamage;
            projectileInst.GetComponent<Projectile>()._enemy = _enemy.gameObject;
            Debug.Log("Fire Shooted");
            timeBtwShots = _vehicleSpecfication.ShootingSpeed;
        }else 
        {
            timeBtwShots -= Time.deltaTime;
        }
    }
    /// <summary>
    /// MoveTowards lands exactly on the waypoint once it is nearer than one frame's step (speed 2
    /// at 0.02 s per frame gives 0.04 units), so the equality test passes and the index moves on.
    /// </summary>
    void Move()
    {
        if(waypointIndex <= waypoints.Length - 1)
        {
            transform.position= Vector2.MoveTowards(transform.position,waypoints[waypointIndex].transform.position, _moveSpeed*Time.deltaTime);
            if(transform.position == waypoints[waypointIndex].transform.position)
            {
                waypointIndex +=1;
            }
        }
    }
  
}
