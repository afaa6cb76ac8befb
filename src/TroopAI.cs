/*
 * Drives one soldier. It walks from a spawn waypoint to a randomly chosen end point for its team,
 * picks running, trench or shooting animation states each frame, fires projectiles at _enemy, and
 * dies once its health reaches zero. Update refreshes the health bar, then the mask sprite, then
 * the animation state (which also moves the troop), and last drops a target that has run out of
 * health. This class only ever clears _enemy, so a target always comes from outside, and so do
 * calls to the shoot methods and to the trench stop and resume methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TroopAI : MonoBehaviour
{
    public Troop_Behaviour _troop_Behaviour;
    public TroopsSpecification _troopsSpecification;

    /// <summary>
    /// Slot 0 is the detached spawn waypoint and slot 1 a random team end point, both filled in
    /// Start, so the array needs at least two entries.
    /// </summary>
    [SerializeField] private Transform[] waypoints;
    public float _moveSpeed;
    private int waypointIndex = 0;

    public Canvas _canvas;
    public Slider _healthSlider;

    /// <summary>
    /// Pauses Move; AnimationsSetUp sets and clears it frame by frame depending on the target.
    /// </summary>
    public bool _inTrench;
    public float _speed;
    public float _bulletDamage;
    public float stoppingDistance;
    public float retreaDistance;

    public float _health;
    public float _trenchWaitTimer;
    public float timeBtwShots;
    public Transform _enemy;

    public GameObject projectile;
    public GameObject _deathVFX;

    public Transform[] _damagePoint;
    public Transform _bulletPosition;
    public ParticleSystem _muzzle;
    /// <summary>
    /// Latched trench hold that only the stop and start methods change; it also cuts incoming
    /// damage to 80 percent.
    /// </summary>
    public bool _inTrenched;

    public Animator _animator;

    [SerializeField] private Transform _waypoint01;
    [SerializeField] private GameObject[] _endPoint;

    public List<SpriteRenderer> _sprites;
    public AudioSource _shootSound;

    void Start()
    {
        if (PlayerPrefs.HasKey("SFX"))
        {
            _shootSound.volume = PlayerPrefs.GetFloat("SFX");
        }

        _inTrench = false;

        // Unparenting fixes the first waypoint in the world, so it stays put when the troop moves
        // away from it.
        _waypoint01.SetParent(null);
        waypoints[0] = _waypoint01;

        // The end points are chosen by this troop's tag; a troop with neither tag keeps its
        // serialized _endPoint array, which must not be empty for the pick below.
        if (gameObject.tag == "Team02")
        {
            _endPoint = GameObject.FindGameObjectsWithTag("Team02EndPoints");
        }
        else if (gameObject.tag == "Team01")
        {
            _endPoint = GameObject.FindGameObjectsWithTag("Team01EndPoints");
        }

        // The integer Random.Range excludes its upper bound, so with 3 end points the index is 0,
        // 1 or 2.
        waypoints[1] = _endPoint[Random.Range(0, _endPoint.Length)].transform;

        transform.position = waypoints[waypointIndex].transform.position;
        // The shot cooldown starts full, at the spec's ShootingSpeed.
        timeBtwShots = _troopsSpecification.ShootingSpeed;
    }
    private void Update()
    {
        // AnimationsSetUp runs before SetUpEnemyTran, so a target that died this frame still
        // drives one more frame of the shoot state.
        _healthSlider.value = _health;
        CheckMaskOn();
        AnimationsSetUp();
        SetUpEnemyTran();
    }

    /// <summary>
    /// Reads the target's health from whichever of TroopAI, DefenceBuildings or VehicleController
    /// it carries, in that order, and forgets the target at zero or below; a target with none of
    /// these is kept.
    /// </summary>
    private void SetUpEnemyTran()
    {
        if (_enemy != null)
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                if (_enemy.GetComponent<TroopAI>()._health <= 0)
                {
                    _enemy = null;
                    Debug.Log("Enemy Null");
                }
            }
            else if (_enemy.GetComponent<DefenceBuildings>() != null)
            {
                if (_enemy.GetComponent<DefenceBuildings>()._health <= 0)
                {
                    _enemy = null;
                    Debug.Log("Enemy Null");
                }
            }
            else if (_enemy.GetComponent<VehicleController>() != null)
            {
                if (_enemy.GetComponent<VehicleController>()._health <= 0)
                {
                    _enemy = null;
                    Debug.Log("Enemy Null");
                }
            }
        }
    }
    /// <summary>
    /// The blocks run in sequence and the last matching one sets the animator bools. Example: with
    /// no trench hold and a target set, the troop enters with _inTrench false, so it takes one Move
    /// step. The shoot block then sets _inTrench, and movement stops from the next frame.
    /// </summary>
    private void AnimationsSetUp()
    {
        if (_health <= 0)
        {
            _animator.SetBool("Run", false);
            _animator.SetBool("Trench", false);
            _animator.SetBool("Shoot", false);
            _animator.SetInteger("DeathType", Random.Range(1, 2));
            // Disabling the component stops Update, so the state machine is no longer evaluated
            // for this troop.
            this.enabled = false;
        }

        if (!_inTrench && _health >= 0)
        {
            _animator.SetBool("Run", true);
            _animator.SetBool("Trench", false);
            _animator.SetBool("Shoot", false);
            Move();
        }

        if (_enemy != null && _health >= 0)
        {
            _inTrench = true;
            _animator.SetBool("Run", false);
            _animator.SetBool("Trench", false);
            _animator.SetBool("Shoot", true);
        }

        // This is the block that clears an _inTrench set by the shoot block or by StopCourse,
        // unless the _inTrenched hold is set.
        if (_enemy == null && !_inTrenched && _health >= 0)
        {
            _inTrench = false;
            _animator.SetBool("Run", true);
            _animator.SetBool("Trench", false);
            _animator.SetBool("Shoot", false);
        }

        if (_inTrenched && _enemy == null && _health >= 0)
        {
            _inTrench = true;
            _animator.SetBool("Run", false);
            _animator.SetBool("Trench", true);
            _animator.SetBool("Shoot", false);
        }

        if (_inTrenched && _enemy != null && _health >= 0)
        {
            _inTrench = true;
            _animator.SetBool("Run", false);
            _animator.SetBool("Trench", false);
            _animator.SetBool("Shoot", true);
        }
    }
    /// <summary>
    /// While GameManager's mask flag is on, activates the eighth sprite's object if the list has
    /// that many; nothing here turns it off again.
    /// </summary>
    private void CheckMaskOn()
    {
        if (GameManager.Instance._maskOn)
        {
            if (_sprites.Count > 7)
            {
                _sprites[7].gameObject.SetActive(true);
            }
        }
    }
    private void UpdateShootTime()
    {
        if (timeBtwShots <= 0)
        {
            _muzzle.Play();
            _shootSound.Play();
            GameObject bullet = Instantiate(projectile, _bulletPosition.position, _bulletPosition.rotation);
            _bulletDamage = bullet.GetComponent<Projectile>()._damage;
            bullet.GetComponent<Projectile>()._enemy = _enemy.gameObject;
            timeBtwShots = _troopsSpecification.ShootingSpeed;
            Debug.Log("Fire Shooted");
        }
        else
        {
            timeBtwShots -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Fires only while the target's health is above zero, checked per component type in the same
    /// order as SetUpEnemyTran, and forgets the target if its health is at zero or below right
    /// after the shot.
    /// </summary>
    public void ShootOnAnimation()
    {
        if (_enemy != null)
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                if (_enemy.GetComponent<TroopAI>()._health > 0)
                {
                    Shoot();
                    if (_enemy.GetComponent<TroopAI>()._health <= 0)
                    {
                        _enemy = null;
                    }
                    Debug.Log("From ShootOnAnimation");
                }
            }
            else if (_enemy.GetComponent<DefenceBuildings>() != null)
            {
                if (_enemy.GetComponent<DefenceBuildings>()._health > 0)
                {
                    Shoot();
                    if (_enemy.GetComponent<DefenceBuildings>()._health <= 0)
                    {
                        _enemy = null;
                    }
                    Debug.Log("From ShootOnAnimation");
                }
            }
            else if (_enemy.GetComponent<VehicleController>() != null)
            {
                if (_enemy.GetComponent<VehicleController>()._health > 0)
                {
                    Shoot();
                    if (_enemy.GetComponent<VehicleController>()._health <= 0)
                    {
                        _enemy = null;
                    }
                    Debug.Log("From ShootOnAnimation");
                }
            }
        }
        Debug.Log("From Troop AI");
    }

    /// <summary>
    /// Plays the muzzle and sound, spawns the projectile at _bulletPosition, copies its _damage
    /// into _bulletDamage, aims it at the target object and resets the cooldown; _enemy must be
    /// non-null.
    /// </summary>
    public void Shoot()
    {
        _muzzle.Play();
        _shootSound.Play();
        GameObject bullet = Instantiate(projectile, _bulletPosition.position, _bulletPosition.rotation);
        _bulletDamage = bullet.GetComponent<Projectile>()._damage;
        bullet.GetComponent<Projectile>()._enemy = _enemy.gameObject;
        timeBtwShots = _troopsSpecification.ShootingSpeed;
        Debug.Log("Fire Shooted");
    }
    /// <summary>
    /// Same as Shoot, but without the muzzle effect and sound.
    /// </summary>
    public void ShootMore()
    {

        GameObject bullet = Instantiate(projectile, _bulletPosition.position, _bulletPosition.rotation);
        _bulletDamage = bullet.GetComponent<Projectile>()._damage;
        bullet.GetComponent<Projectile>()._enemy = _enemy.gameObject;
        timeBtwShots = _troopsSpecification.ShootingSpeed;
        Debug.Log("Fire Shooted");
    }
    /// <summary>
    /// Steps toward the current waypoint at _moveSpeed units per second. MoveTowards lands exactly
    /// on the target once it is within one step, which advances the index. Past the last waypoint
    /// the troop no longer moves.
    /// </summary>
    private void Move()
    {
        if (waypointIndex <= waypoints.Length - 1)
        {
            transform.position = Vector2.MoveTowards(transform.position, waypoints[waypointIndex].transform.position, _moveSpeed * Time.deltaTime);

            if (transform.position == waypoints[waypointIndex].transform.position)
            {
                waypointIndex++;
            }
        }
    }
    /// <summary>
    /// In a trench hold a hit is scaled to 80 percent, for example 25 damage removes 20 health;
    /// otherwise the full amount is taken.
    /// </summary>
    public void Damage(float Damage)
    {
        if (_inTrenched)
        {
            _health -= Damage * 80 / 100;
            if (_health <= 0)
            {
                _healthSlider.gameObject.SetActive(false);
                StartCoroutine(Death());
            }
        }
        else
        {
            _health -= Damage;
            if (_health <= 0)
            {
                _healthSlider.gameObject.SetActive(false);
                StartCoroutine(Death());
            }
        }
    }
    public void StopMuzzle()
    {
        _muzzle.Stop();
    }
    /// <summary>
    /// Reports the loss to LevelManager by team, Team01 as a death and Team02 as a kill. The retag
    /// to Dead means a later call reports nothing. After two seconds it spawns the death effect and
    /// destroys the troop.
    /// </summary>
    IEnumerator Death()
    {
        if (gameObject.tag == "Team01")
        {
            LevelManager.Instance.DeathCount();
        }

        else if (gameObject.tag == "Team02")
        {
            LevelManager.Instance.KillCount();
        }

        gameObject.tag = "Dead";
        yield return new WaitForSeconds(2f);
        Instantiate(_deathVFX, gameObject.transform.position, Quaternion.identity);
        Destroy(gameObject);
        Debug.Log("Dead Dead");
    }

    /// <summary>
    /// Only Team02 troops halt by themselves on entering a Trench trigger; other troops wait for
    /// the instructed stop methods.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.tag == "Team02")
        {
            if (collision.tag == "Trench")
            {
                StartCoroutine(StopCourse());
            }
        }
    }
    public void startCourseIns()
    {
        StartCoroutine(StopCourseWaitforInstruction());
    }
    /// <summary>
    /// Immediate hold, with no delay.
    /// </summary>
    public void StopAtTrench()
    {
        _inTrench = true;
        _inTrenched = true;
    }
    /// <summary>
    /// Short random delay before halting; as in StopCourse, _inTrenched holds the troop and grants
    /// damage reduction.
    /// </summary>
    IEnumerator StopCourseWaitforInstruction()
    {
        float _waitTime = Random.Range(0.06f, 0.08f);
        yield return new WaitForSeconds(_waitTime);
        _inTrench = true;
        _inTrenched = true;
    }
    /// <summary>
    /// Clearing both flags lets AnimationsSetUp choose Run and resume Move from the next frame,
    /// unless a target is still set.
    /// </summary>
    public void StartCourseInstructed()
    {

        _inTrenched = false;
        _inTrench = false;

    }

    /// <summary>
    /// The random 0.4 to 0.7 second wait lets the troop keep walking a little past the trigger edge
    /// before it holds.
    /// </summary>
    IEnumerator StopCourse()
    {
        float _waitTime = Random.Range(0.4f, 0.7f);
        yield return new WaitForSeconds(_waitTime);
        _inTrench = true;
        // AnimationsSetUp clears _inTrench every frame while _inTrenched is unset.
        _inTrenched = true;
    }
    /// <summary>
    /// Same release as StartCourseInstructed.
    /// </summary>
    public void StartCourse()
    {

        _inTrenched = false;
        _inTrench = false;

    }
}
