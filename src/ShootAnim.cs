/*
 * Passes Shoot and StopShoot calls on to the linked TroopAI's ShootOnAnimation and StopMuzzle.
 */
using UnityEngine;

public class ShootAnim : MonoBehaviour
{
    public TroopAI _troopAI;

    public void Shoot()
    {
        _troopAI.ShootOnAnimation();
    }
    public void StopShoot()
    {
        _troopAI.StopMuzzle();

    }
}
