/*
 * Runs a prize wheel. StartSpin reads the player level, fills the slot objects under wheel_goods
 * with rewards and starts a coroutine that rotates the wheel along a randomly chosen animation
 * curve. When the spin ends, the slot WheelArrowCtrl reports goes to GameCtrl.wheelRewardsCtrl,
 * and half a second later the panel's Hide loads the main scene. Pressing Space also starts a
 * spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Settings;
using System.Linq;


public class WheelGameCtrl : MonoBehaviour
{
    #region Variables

    public GameObject wheel;
    public GameObject wheel_goods;
    public WheelArrowCtrl wheelArrowCtrl;
    public List<AnimationCurve> animationCurves;
    public List<GoodSO> additionalGoods;

    public Sprite crystalSprite, moneySprite, passportSprite;


    private int prizeCount = 8;
    int spinTime;

    public int minSpinTime = 3;
    [Range(0,3)] public int randomTime = 1;
    
    bool spinning;

    float anglePerItem;
    int currentLevel = 15;
    int itemNumber;

    List<WheelGoodCtrl> goods;


    DataCtrl data;
    #endregion
    // Start is called before the first frame update
    void Start()
	{
		// Integer division: 360 / 8 gives 45 degrees per slot.
		anglePerItem = 360 / prizeCount;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			StartSpin();
		}
	}

	/// <summary>
	/// Each frame sets z to startAngle minus (maxAngle - startAngle) times the curve value at the
	/// elapsed fraction. Example: a start of 30 and a maxAngle of 1935 give -1875 where the curve
	/// reaches 1.
	/// </summary>
	IEnumerator SpinTheWheel(float time, float maxAngle)
	{
    spinning = true;

    float timer = 0.0f;

    float startAngle = wheel.transform.eulerAngles.z;
    maxAngle = maxAngle - startAngle;

    // Choose an animation curve
    int animationCurveNumber = Random.Range(0, animationCurves.Count);
    wheel.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
    while (timer < time)
    {
      // The angle based on current timer
      float angle = -maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
      wheel.transform.eulerAngles = new Vector3(0, 0, angle + startAngle);

      timer += Time.deltaTime;

      yield return 0;
    }

    spinning = false;
        if (GameCtrl.instance)
        {
            GameCtrl.wheelRewardsCtrl.Add(wheelArrowCtrl.GetGoodSelected());
        }

        yield return new WaitForSeconds(0.5f); // Time for observing won prize
        WheelGamePanelCtrl.instance.Hide();
	}




  void SetData()
  {
    if (data == null || data != GameCtrl.instance.data)
    {
      data = GameCtrl.instance.data;
    }
  }
  /// <summary>
  /// Level comes from data when it exists and stays 15 otherwise. Slots are collected in child
  /// order, which PopulateWheel relies on to give the last three children money, one crystal and
  /// the top prize.
  /// </summary>
  void Init()
  {
    if ((GameCtrl.instance != null) && (GameCtrl.instance.data != null)) 
    {
      SetData();
      currentLevel = data.currentLevel;
    }


    goods = new List<WheelGoodCtrl>();
    foreach (Transform child in wheel_goods.transform)
    {
      goods.Add(child.gameObject.GetComponent<WheelGoodCtrl>());
    }
  }
  /// <summary>
  /// Slots are refilled on every call, but a new spin starts only if none is running. spinTime is
  /// minSpinTime plus 1 to 3 seconds. maxAngle adds one full turn per second plus the chosen slot's
  /// offset, so 5 s and slot 3 give 360*5 + 3*45 = 1935.
  /// </summary>
  public void StartSpin()
  {
    Init();

    PopulateWheel();

    Show();
    if (!spinning)
    {
      spinTime = minSpinTime;
      randomTime = Random.Range(1, 4);
      spinTime += randomTime;

      itemNumber = Random.Range(0, prizeCount);
      float maxAngle = 360 * spinTime + (itemNumber * anglePerItem);

      StartCoroutine(SpinTheWheel(spinTime, maxAngle));
    }
  }
  /// <summary>
  /// The pool holds the unlocked goods and the first four additional goods, plus the rest from
  /// index 4 at level 12 or higher, shuffled by random sort keys. It must hold at least as many
  /// goods as slots minus three, because each good slot removes one entry so none repeats.
  /// </summary>
  void PopulateWheel()
  {
    List<GoodSO> tempGoods = new List<GoodSO>();
        if (data != null)
        {
      tempGoods = data.GetAllUnlockedGoods();
    }

    for (int i = 0; i < additionalGoods.Count; i++)
    {
      if (i >= 4)
      {
        if (currentLevel >= 12)
        {
          tempGoods.Add(additionalGoods[i]);
        }
      }
      else
      {
        tempGoods.Add(additionalGoods[i]);
      }
    }

    List<GoodSO> goodsToLoad = tempGoods.OrderBy((x) => Random.value).ToList();


    for (int i = 0; i < goods.Count; i++)
    {
      if (i < goods.Count - 3)
      {
        GoodSO good = goodsToLoad[0];
        // Integer Random.Range excludes the maximum: at level 15, floor(3.87) = 3, so the count is
        // 1 or 2.
        int count = Random.Range(1, Mathf.FloorToInt(Mathf.Sqrt(currentLevel) / 1));

        goodsToLoad.RemoveAt(0);

        goods[i].Init(good, count);
      }
      else if (i < goods.Count - 2)
      {
        // Level 15 gives 100 to 1499.
        int count = Random.Range(100, 100 * currentLevel);

        goods[i].Init(moneySprite, Settings.MiniGameReward.MONEY, count);
      }
      else if (i < goods.Count - 1)
      {
        int count = 1;

        goods[i].Init(crystalSprite, Settings.MiniGameReward.CRYSTAL, count);
      }
      else if (i < goods.Count) // last one  
      {
        if (currentLevel >= 12)
        {
          // From level 12, the last slot is passports or crystals with equal odds; at level 15,
          // passports are 3 or 4 and crystals are always 3.
          if (Random.Range(0, 10) < 5)
          {
            int count = Random.Range(3, 3 + Mathf.FloorToInt(Mathf.Sqrt(currentLevel) / 1.5f));
            goods[i].Init(passportSprite, Settings.MiniGameReward.PASSPORT, count);
          }
          else
          {
            int count = Random.Range(3, 3 + Mathf.FloorToInt(Mathf.Sqrt(currentLevel) / 2));
            goods[i].Init(crystalSprite, Settings.MiniGameReward.CRYSTAL, count);
          }
        }
        else
        {
          int count = Random.Range(3, 3 + Mathf.FloorToInt(Mathf.Sqrt(currentLevel) / 2));
          goods[i].Init(crystalSprite, Settings.MiniGameReward.CRYSTAL, count);
        }
      }
    }
  }
    void Show()
    {
        gameObject.SetActive(true);
    }
    void Hide()
    {
        gameObject.SetActive(true);
    }
}
