using UnityEngine;

/// <summary>
/// The basketball: dragged back and let go, it is thrown the opposite way. Dropping through a basket
/// collects that basket's prize once.
/// </summary>
public class BallController : MonoBehaviour
{
    [SerializeField] public Rigidbody2D rb;
    [SerializeField] public float throwForce = 0.02f;

    Vector3 startPosition;
    Vector2 dragStart;

    void Awake()
    {
        startPosition = transform.position;
    }

    /// <summary>
    /// Puts the ball back at its start, at rest, for a new round.
    /// </summary>
    public void Play()
    {
        transform.position = startPosition;
        rb.velocity = Vector2.zero;
    }

    void OnMouseDown()
    {
        dragStart = Input.mousePosition;
    }

    void OnMouseUp()
    {
        if (!GameManager.isStart)
        {
            return;
        }

        Vector2 dragEnd = Input.mousePosition;
        rb.velocity = (dragStart - dragEnd) * throwForce;
    }

    /// <summary>
    /// The basket's trigger counts only while the ball falls; it is turned off once scored and its
    /// prize hidden, until the basket comes back from the pool.
    /// </summary>
    void OnTriggerEnter2D(Collider2D _other)
    {
        BasketController basket = _other.GetComponentInParent<BasketController>();
        if (basket == null || _other != basket.coll || rb.velocity.y >= 0)
        {
            return;
        }

        basket.coll.enabled = false;
        basket.Star.SetActive(false);
        ScoreManager.Instance.AddReward(basket.type, basket.number);
    }
}
