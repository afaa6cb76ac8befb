using UnityEngine;

/// <summary>
/// Per-troop stats; ShootingSpeed is the seconds between the troop's shots.
/// </summary>
public class TroopsSpecification : MonoBehaviour
{
    public float ShootingSpeed;
}
