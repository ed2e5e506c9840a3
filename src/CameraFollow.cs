using UnityEngine;

/// <summary>
/// Sits on the basketball camera and moves it up with the ball, never down, so the bottom wall that
/// GameManager keeps at the screen's edge stays under the ball.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    [SerializeField] public BallController ballController;
    [SerializeField] public float offsetY = 2.0f;

    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    void LateUpdate()
    {
        float y = ballController.transform.position.y + offsetY;
        if (y > transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
    }

    /// <summary>
    /// Back to where the scene placed the camera, for a new round.
    /// </summary>
    public void ResetValues()
    {
        transform.position = startPosition;
    }
}
