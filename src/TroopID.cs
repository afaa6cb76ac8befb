/*
 * Saves a chosen troop or vehicle ID in PlayerPrefs. Each Selected0N method writes _troopID under
 * its own key, Selected01 to Selected06, and SelectedVehicle writes _vehicleID. Each call
 * overwrites the earlier value for that key.
 */
using UnityEngine;

public class TroopID : MonoBehaviour
{
    public int _troopID;
    public int _vehicleID;
    public void Selected01()
    {
        PlayerPrefs.SetInt("Selected01", _troopID);
    }
    public void Selected02()
    {
        PlayerPrefs.SetInt("Selected02", _troopID);
    }
    public void Selected03()
    {
        PlayerPrefs.SetInt("Selected03", _troopID);
    }
    public void Selected04()
    {
        PlayerPrefs.SetInt("Selected04", _troopID);
    }
    public void Selected05()
    {
        PlayerPrefs.SetInt("Selected05", _troopID);
    }
    public void Selected06()
    {
        PlayerPrefs.SetInt("Selected06", _troopID);
    }
    public void SelectedVehicle()
    {
        PlayerPrefs.SetInt("SelectedVehicle", _vehicleID);
    }
}
