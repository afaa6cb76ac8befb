/*
 * Flies a projectile in a straight line toward one of its target's hit points and deals damage
 * when it touches the opposing team's collider. Start chooses the hit-point list from the
 * projectile's tag and from the component that _enemy carries, then fixes one random point as
 * _target; that point is not updated if the target moves. Each frame, Update moves the projectile
 * and projectileDestroy removes it once the target's health drops below zero. OnTriggerEnter2D
 * applies _damage to _enemy, not to the collided object, and then destroys the projectile.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Troop_Behaviour _troopBehaviour;
    public float _speed;
    public float _damage;   
    /// <summary>
    /// Filled from the enemy in Start; it needs at least three entries, because the random pick
    /// uses indices 0 to 2.
    /// </summary>
    public Transform[] _enemyHitpoint;

    public GameObject _enemy;

    /// <summary>
    /// Captured once in Start as a 2D point, so the z coordinate is dropped.
    /// </summary>
    [SerializeField]    private Vector2 _target;

    bool _runCor=true;
    void Start()
    {
        if (gameObject.tag == "Team01Projectile")
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                _enemyHitpoint = _enemy.GetComponent<TroopAI>()._damagePoint;
            }
            else if (_enemy.GetComponent<DefenceBuildings>() != null)
            {
                _enemyHitpoint = _enemy.GetComponent<DefenceBuildings>()._damagePoint;
            }
        }
        else if (gameObject.tag == "Team02Projectile")
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                _enemyHitpoint = _enemy.GetComponent<TroopAI>()._damagePoint;
            }
            else
            {
                _enemyHitpoint = _enemy.GetComponent<VehicleController>()._damagePoint;
            }
        }


        // Integer Random.Range excludes its upper bound, so this picks one of the first three hit
        // points.
        Transform _target_transform = _enemyHitpoint[Random.Range(0, 3)];
        _target = new Vector2(_target_transform.position.x, _target_transform.position.y);
    }
    void Update()
    {
        if (_enemyHitpoint.Length == 0)
        {
            // Destroy takes effect at the end of the frame, so the move below still runs this
            // frame.
            Destroy(gameObject);
        }
        else if (_enemy==null)
        {
            Destroy(gameObject);
        }
        transform.position = Vector2.MoveTowards(transform.position, _target, _speed * Time.deltaTime);
        projectileDestroy();
    }
    void projectileDestroy()
    {
        
        

        if (_enemy != null && _enemy.GetComponent<TroopAI>()!=null)
        {
            
            // The test is strictly below zero: at a health of exactly 0 the projectile keeps
            // flying.
            if (_enemy.GetComponent<TroopAI>()._health < 0)
            {
                Destroy(gameObject);
            }
        }
        else if (_enemy != null && _enemy.GetComponent<VehicleController>() != null)
        {

            if (_enemy.GetComponent<VehicleController>()._health < 0)
            {
                Destroy(gameObject);
            }
        }
        else if (_enemy != null && _enemy.GetComponent<DefenceBuildings>() != null)
        {
            if (_enemy.GetComponent<DefenceBuildings>()._health < 0)
            {
                Destroy(gameObject);
            }
        }

    }
    
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.tag == "Team01Projectile")
        {
            if (collision.tag == "Team02")
            {
                // Damage goes to _enemy whichever Team02 collider was hit. If _enemy has neither
                // checked component, no damage is dealt and the projectile stays alive.
                if (_enemy.GetComponent<TroopAI>() != null)
                {
                    _enemy.gameObject.GetComponent<TroopAI>().Damage(_damage);
                    Destroy(this.gameObject);
                }
                else if (_enemy.GetComponent<DefenceBuildings>() != null)
                {
                    _enemy.gameObject.GetComponent<DefenceBuildings>().Damage(_damage);
                    Destroy(this.gameObject);
                }
            }

        }
        else if (gameObject.tag == "Team02Projectile")
        {
            if (collision.tag == "Team01")
            {
                if (_enemy.GetComponent<TroopAI>() != null)
                {
                    _enemy.gameObject.GetComponent<TroopAI>().Damage(_damage);
                    Destroy(this.gameObject);
                }
                else
                {
                    _enemy.gameObject.GetComponent<VehicleController>().Damage(_damage);
                    Destroy(this.gameObject);
                }
            }
        }



    }



}
