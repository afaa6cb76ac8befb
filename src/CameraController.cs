using UnityEngine;

/// <summary>
/// Moves the camera to the point where the battle view starts.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    public Transform _battleStartPoint;

    void Awake()
    {
        Instance = this;
    }

    public void SetUpCamera()
    {
        transform.position = new Vector3(_battleStartPoint.position.x, _battleStartPoint.position.y, transform.position.z);
    }
}
