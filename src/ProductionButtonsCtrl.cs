/*
 * Builds a row of production-building buttons from this object's children and marks one of them as
 * selected. Populate resets the marker triangle, fills buttonList once, stores the chosen index in
 * GameCtrl.instance.selectedTop and, at end of frame, ItemClicked moves the triangle under that
 * button, refreshes the middle area, centers the top bar and recolors the buttons. Index i in
 * buttonList, productionBuildingList and buildingsProduction refers to the same building.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class ProductionButtonsCtrl : MonoBehaviour {

    public static ProductionButtonsCtrl instance;

    public MiddleAreaCtrl middleAreaCtrl;
    public TopBarCtrl topBarCtrl;

    public GameObject selectedTriangle;
    public GameObject buttonPrefab;

    public List<Sprite> productionBuildingList;

    public List<TopBarButtonCtrl> buttonList = new List<TopBarButtonCtrl>();

    GameObject button;

    void Awake()
    {
        // Only the first instance to wake becomes the shared instance; later ones leave it
        // unchanged.
        if (instance == null) { instance = this; }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void UpdateCheckMark(int i, bool val)
    {
        // Indexes at or past the button count are ignored, so calls made before Init has filled
        // the list do nothing.
        if (i < buttonList.Count) { buttonList[i].ShowCheckmark(val); }
    }

    void Init()
    {
        // The body runs only while buttonList is empty, so buttons are named and populated once.
        if (buttonList.Count == 0)
        {
            foreach (Transform child in gameObject.transform)
            {
                button = child.gameObject;
                // Transforms enumerate in sibling order, so the n-th entry added has sibling index
                // n; productionBuildingList and buildingsProduction need at least as many entries
                // as there are children.
                int siblingIndex = button.transform.GetSiblingIndex();
                button.name = "button_" + siblingIndex;
                button.GetComponent<TopBarButtonCtrl>().Populate(siblingIndex, productionBuildingList[siblingIndex], GameCtrl.instance.data.buildingsProduction[siblingIndex].name);
                buttonList.Add(button.GetComponent<TopBarButtonCtrl>());
            }
        }
    }

    public void Populate(int _id)
    {
        // Detaching and hiding the triangle first clears the marker left on the previously
        // selected button.
        PutBorderInsideButton(null);
        Init();

        GameCtrl.instance.selectedTop = _id;
        gameObject.SetActive(true);

        // Waiting for end of frame lets the freshly activated buttons settle before ItemClicked
        // reads their positions.
        StartCoroutine(ItemClickedCoroutine());
    }

    IEnumerator ItemClickedCoroutine()
    {
        yield return new WaitForEndOfFrame();
        ItemClicked();
    }

    public void ItemClicked()
    {
        button = buttonList[GameCtrl.instance.selectedTop].gameObject;

        // Only x follows the button; the triangle keeps its own y.
        selectedTriangle.transform.position = new Vector2(button.transform.position.x, selectedTriangle.transform.position.y);
        selectedTriangle.SetActive(true);
        middleAreaCtrl.Populate();
        topBarCtrl.CenterOnItem(selectedTriangle.GetComponent<RectTransform>());

        PutBorderInsideButton(button);

        ShowSelected(GameCtrl.instance.selectedTop);
    }

    void PutBorderInsideButton(GameObject button)
    {
        if (button != null)
        {
            // worldPositionStays true keeps the triangle where ItemClicked placed it while it
            // becomes the button's child.
            selectedTriangle.transform.SetParent(button.transform, true);
            selectedTriangle.SetActive(true);
        }
        else
        {
            // Parked under this object's parent, the hidden triangle no longer moves with any
            // button.
            selectedTriangle.transform.SetParent(gameObject.transform.parent.transform, true);
            selectedTriangle.SetActive(false);
        }
    }

    void ShowSelected(int i)
    {
        // The selected button gets color 1 and all others 0; for example, i = 2 with four buttons
        // gives 0, 0, 1, 0.
        for (int buttonId = 0; buttonId < buttonList.Count; buttonId++)
        {
            if (i != buttonId)
            {
                buttonList[buttonId].UpdateColor(0);
            }
            else
            {
                buttonList[buttonId].UpdateColor(1);
            }
        }
    }
}
