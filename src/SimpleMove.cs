/*
 * Moves the object through the waypoints in order at _moveSpeed units per second and stops at the
 * last one.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour
{
    [SerializeField]
    private Transform[] waypoints;
    public float _moveSpeed;
    public int waypointIndex;

    void Update()
    {
        Move();
    }

    void Move()
    {
        if (waypointIndex < waypoints.Length)
        {
            transform.position = Vector2.MoveTowards(transform.position, waypoints[waypointIndex].transform.position, _moveSpeed * Time.deltaTime);

            // Exact equality works here because MoveTowards lands exactly on the target once it is
            // within one step.
            if (transform.position == waypoints[waypointIndex].transform.position)
            {
                waypointIndex++;
            }
        }
    }

}
