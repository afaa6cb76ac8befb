using UnityEngine;

public class TroopDetection : MonoBehaviour
{
    [SerializeField]
    TroopAI _troopAI;

    /// <summary>
    /// A collider of the opposing team becomes the troop's target while it stays inside; it leaving
    /// clears the target.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (IsEnemy(collision))
        {
            _troopAI._enemy = collision.gameObject.transform;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (IsEnemy(collision))
        {
            _troopAI._enemy = null;
        }
    }
    bool IsEnemy(Collider2D collision)
    {
        return (_troopAI.tag == "Team01" && collision.tag == "Team02") || (_troopAI.tag == "Team02" && collision.tag == "Team01");
    }
}
