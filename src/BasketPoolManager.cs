using System.Collections.Generic;
using UnityEngine;

using static Settings;

/// <summary>
/// Places the baskets of a basketball round one above the other, from this object's position up to a
/// little above the camera, each with a random prize. A basket that fell below the screen has turned
/// itself off (BasketController) and is used again.
/// </summary>
public class BasketPoolManager : MonoBehaviour
{
    public static BasketPoolManager Instance { get; private set; }

    [SerializeField] public BasketController basketPrefab;
    [SerializeField] public CameraFollow cameraFollow;
    [SerializeField] public float distanceY = 3.0f;
    [SerializeField] public float maxOffsetX = 2.0f;
    [SerializeField] public float heightAboveCamera = 10.0f;

    List<BasketController> baskets = new List<BasketController>();
    float nextY;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
        if (!GameManager.isStart)
        {
            return;
        }

        while (nextY < cameraFollow.transform.position.y + heightAboveCamera)
        {
            PlaceBasket();
        }
    }

    /// <summary>
    /// Turns every basket off; the next round places them again from the start.
    /// </summary>
    public void ResetValues()
    {
        foreach (BasketController basket in baskets)
        {
            basket.ResetValues();
        }
        nextY = transform.position.y;
    }

    /// <summary>
    /// Six baskets in ten hold 10 to 50 money, three a star, one a crystal.
    /// </summary>
    void PlaceBasket()
    {
        BasketController basket = baskets.Find(b => !b.gameObject.activeSelf);
        if (basket == null)
        {
            basket = Instantiate(basketPrefab, transform);
            baskets.Add(basket);
        }

        float x = transform.position.x + Random.Range(-maxOffsetX, maxOffsetX);
        basket.transform.position = new Vector3(x, nextY, transform.position.z);
        nextY += distanceY;
        basket.gameObject.SetActive(true);

        int roll = Random.Range(0, 10);
        if (roll < 6)
        {
            basket.Populate(MiniGameReward.MONEY, Random.Range(10, 51));
        }
        else if (roll < 9)
        {
            basket.Populate(MiniGameReward.STAR, 1);
        }
        else
        {
            basket.Populate(MiniGameReward.CRYSTAL, 1);
        }
    }
}
