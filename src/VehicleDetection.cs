/*
 * Feeds the vehicle its target: while a collider tagged Team02 stays in this trigger it becomes
 * the controller's enemy, and leaving clears it.
 */
using UnityEngine;

public class VehicleDetection : MonoBehaviour
{
    [SerializeField]
    VehicleController _vehicleController;
    
    private void OnTriggerStay2D(Collider2D collision) 
    {
        if(collision.tag == "Team02")
        {
            _vehicleController._enemy= collision.gameObject.transform;
        }    
    }
    private void OnTriggerExit2D(Collider2D collision) 
    {
        if(collision.tag == "Team02")
        {
            _vehicleController._enemy = null;
        }    
    }
}
