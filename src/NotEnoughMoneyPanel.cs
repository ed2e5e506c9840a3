/*
 * Offers to cover a shortfall of money or passports with crystals, then resumes the action that
 * needed them. Show records the missing amount, its kind and the callback, sets the crystal price
 * and opens the panel. CrystalClicked pays, credits the amount, hides the panel and runs the
 * callback through GameCtrl, or opens the shop when crystals are short.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NotEnoughMoneyPanel : MonoBehaviour {

    public static NotEnoughMoneyPanel instance;

    public TMP_Text txt_notEnough, txt_youNeedAnother, txt_cost;
    public Image moneyImage;
    public Sprite moneySprite, passportSprite;
    public GameObject btnCrystals;

    public GameObject btnMake;

    private DataCtrl data;
    private int cost;
    private int money;
    private string type;

    private FunctionToCallDelegateVoid functionToCall;
    

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void InvokeMethod(System.Action getMethod) {
        getMethod.Invoke();
    }

    void SetData() {
        if (data == null || data != GameCtrl.instance.data) {
            data = GameCtrl.instance.data;
        }
    }

    public void Show(int _money, FunctionToCallDelegateVoid _functionToCall, string _type)
    {
        SetData();
        money = _money;
        type = _type;
        functionToCall = _functionToCall;

        // Hide clears this flag again.
        GameCtrl.instance.notEnoughMoneyPanelVisible = true;
        
        txt_youNeedAnother.text = "You need another " + money;


        if (type == "money")
        {
            // Price grows with the square root of the shortfall: 50 missing gives ceil(7.07) = 8
            // crystals.
            cost = Mathf.CeilToInt(Mathf.Sqrt(money));
            moneyImage.sprite = moneySprite;
            txt_notEnough.text = "Not enough money!";
            btnMake.SetActive(false);
        }
        else if (type == "passports")
        {
            // Each missing passport costs passportPrice crystals, with the total rounded up.
            cost = Mathf.CeilToInt(money * GameCtrl.instance.passportPrice);
            moneyImage.sprite = passportSprite;
            txt_notEnough.text = "Not enough passports!";
            btnMake.SetActive(true);
        }
        
        txt_cost.text = cost.ToString();
        
        gameObject.SetActive(true);
        
        UnityEngine.Analytics.AnalyticsEvent.ScreenVisit("NotEnoughMoney");
    }

    public void Hide() {
        gameObject.SetActive(false);
        GameCtrl.instance.notEnoughMoneyPanelVisible = false;

    }

    public void CrystalClicked() {
        // Uses the cost, amount and type stored by the last Show.
        if ((data.crystals - cost) >= 0) {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "NotEnoughMoney", cost);
            if (type == "money") {
                data.UpdateMoney(money);
            }
            else if(type == "passports")
            {
                data.UpdatePassports(money);
            }
            Hide();
            // The pending action runs only after the amount has been credited and the panel
            // hidden.
            GameCtrl.instance.RunAnotherFunctionHandlerVoid(functionToCall);
        }
        else {
            Hide();
            GameCtrl.instance.shopPanelCtrl.Show();
        }

    }

    public void MakeClicked()
    {
        int buildingToHighlight = -1;
        // The make button opens the landmarks page at the airport building, looked up by its enum
        // name.
        buildingToHighlight = data.GetLandmarksBuildingIdByName(Settings.BuildingLandmarks.Airport.ToString());
        GameCtrl.instance.leftBarCtrl.ShowSpecificLandmarksPage(buildingToHighlight);

        Hide();

    }


}
