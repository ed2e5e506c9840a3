/*
 * Other code reaches this component through the static instance and calls one Init method per kind
 * of item. Each call instantiates that kind's prefab, parents it under this object, and passes the
 * matching ...ToStorageCtrl component a start position and the current world position of its
 * target Transform. The prefabs and targets are inspector fields, so each pair that is used must
 * be assigned or the call fails.
 */
using UnityEngine;

public class FlyingObjectsCtrl : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance whose Awake runs; later instances leave it unchanged and stay
    /// alive.
    /// </summary>
    public static FlyingObjectsCtrl instance;

    public GameObject goodPrefab;
    public Transform goodTarget;
    public GameObject starPrefab;
    public Transform starTarget;
    public GameObject populationPrefab;
    public Transform populationTarget;
    public GameObject moneyPrefab;
    public Transform moneyTarget;
    public GameObject crystalPrefab;
    public Transform crystalTarget;
    public GameObject passportsPrefab;
    public Transform passportsTarget;
    public GameObject increaseStoragePrefab;
    public Transform videoTarget;
    public GameObject videoPrefab;

    /// <summary>
    /// Shared by all Init methods and overwritten on each call, so it only refers to the most
    /// recently spawned object.
    /// </summary>
    private GameObject obj;
    private GoodToStorageCtrl goodScript;
    private StarToStorageCtrl starScript;
    private PopulationToStorageCtrl populationScript;
    private MoneyToStorageCtrl moneyScript;
    private CrystalToStorageCtrl crystalScript;
    private PassportsToStorageCtrl passportsScript;
    private IncreaseStorageToStorageCtrl increaseStorageScript;
    private VideoToStorageCtrl videoScript;

    /// <summary>
    /// Holds the last GoodSO passed to InitGood; nothing else here reads it.
    /// </summary>
    private GoodSO good;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {

    }

    void Update()
    {

    }

    public void InitGood(GoodSO _good, Vector2 _pos)
    {
        good = _good;
        // Goods spawn at z 220 while every other kind spawns at the origin; the start position
        // reaches the component through Init instead.
        obj = Instantiate(goodPrefab, new Vector3(0, 0, 220), Quaternion.identity);
        // SetParent keeps world position by default, so the child stays at its spawn point under
        // this object.
        obj.transform.SetParent(transform);
        goodScript = obj.GetComponent<GoodToStorageCtrl>();
        goodScript.Init(good, _pos, goodTarget.position);

    }
    public void InitStars(Vector2 _pos)
    {
        obj = Instantiate(starPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        starScript = obj.GetComponent<StarToStorageCtrl>();
        starScript.Init(_pos, starTarget.position);
    }
    public void InitPopulation(Vector2 _pos)
    {
        obj = Instantiate(populationPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        populationScript = obj.GetComponent<PopulationToStorageCtrl>();
        populationScript.Init(_pos, populationTarget.position);
    }
    public void InitMoney(Vector2 _pos)
    {
        obj = Instantiate(moneyPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        moneyScript = obj.GetComponent<MoneyToStorageCtrl>();
        moneyScript.Init(_pos, moneyTarget.position);
    }
    public void InitCrystal(Vector2 _pos)
    {
        obj = Instantiate(crystalPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        crystalScript = obj.GetComponent<CrystalToStorageCtrl>();
        crystalScript.Init(_pos, crystalTarget.position);
    }
    public void InitPassports(Vector2 _pos)
    {
        obj = Instantiate(passportsPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        passportsScript = obj.GetComponent<PassportsToStorageCtrl>();
        passportsScript.Init(_pos, passportsTarget.position);
    }
    /// <summary>
    /// Unlike the others, this passes no position or target, and there is no target field for it.
    /// </summary>
    public void InitIncreaseStorage()
    {
        obj = Instantiate(increaseStoragePrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        increaseStorageScript = obj.GetComponent<IncreaseStorageToStorageCtrl>();
        increaseStorageScript.Init();
    }
    public void InitVideo(Vector2 _pos)
    {
        obj = Instantiate(videoPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        obj.transform.SetParent(transform);
        videoScript = obj.GetComponent<VideoToStorageCtrl>();
        videoScript.Init(_pos, videoTarget.position);
    }
}
