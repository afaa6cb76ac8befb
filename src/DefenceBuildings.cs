using UnityEngine;

/// <summary>
/// A building that troops can target; shots aim at one of its damage points.
/// </summary>
public class DefenceBuildings : MonoBehaviour
{
    public Transform[] _damagePoint;
    public float _health;

    public void Damage(float Damage)
    {
        _health -= Damage;
        if (_health <= 0)
        {
            gameObject.tag = "Dead";
        }
    }
}
