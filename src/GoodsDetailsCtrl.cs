/*
 * Fills a details popup for one good: its spaced title, its production time as adjusted by
 * GameCtrl for its building, and its stored count. Depending on buttonStatus, it adds either the
 * required ingredients with have/need counts or a level-lock message. The panel's height is set to
 * a fraction of a cached initial height to fit what is shown. Init looks up the child widgets by
 * hierarchy path, while Populate caches the data itself but uses whatever widget references are
 * already assigned.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class GoodsDetailsCtrl : MonoBehaviour
{
    public TMP_Text title;
    public TMP_Text description;
    public TMP_Text txt_requiredGoods;

    public TMP_Text time;
    public TMP_Text count;

    public Image need_1_img;
    public TMP_Text need_1_txt;
    public Image need_2_img;
    public TMP_Text need_2_txt;


    public GameObject need_1;
    public GameObject need_2;

    public GameObject tutorialDrag;
    
    private float initialHeight;
    private DataCtrl data;

    void Start()
    {
    }
    
    /// <summary>
    /// Refreshes the cached data whenever GameCtrl.instance.data has been replaced.
    /// </summary>
    private void SetData() 
    {
        if (data == null || (data != GameCtrl.instance.data)) 
        { 
            data = GameCtrl.instance.data;
        }
    }

    /// <summary>
    /// Each Find follows a fixed child path, so a renamed or moved child makes Find return null and
    /// the chained call throws.
    /// </summary>
    void Init()
    {
        SetData();
        title = transform.Find("title").gameObject.GetComponent<TMP_Text>();
        description = transform.Find("description").gameObject.GetComponent<TMP_Text>();
        txt_requiredGoods = transform.Find("txt_requiredGoods").gameObject.GetComponent<TMP_Text>();
        time = transform.Find("time").gameObject.GetComponent<TMP_Text>();
        count = transform.Find("count").gameObject.GetComponent<TMP_Text>();
        need_1_img = transform.Find("needs").gameObject.transform.Find("need_1").transform.Find("img").GetComponent<Image>();
        need_1_txt = transform.Find("needs").gameObject.transform.Find("need_1").transform.Find("img").transform.Find("txt").GetComponent<TMP_Text>();
        need_2_img = transform.Find("needs").gameObject.transform.Find("need_2").transform.Find("img").GetComponent<Image>();
        need_2_txt = transform.Find("needs").gameObject.transform.Find("need_2").transform.Find("img").transform.Find("txt").GetComponent<TMP_Text>();
        
        need_1 = transform.Find("needs").gameObject.transform.Find("need_1").gameObject;
        need_2 = transform.Find("needs").gameObject.transform.Find("need_2").gameObject;

        // The full height is kept as the reference for the fractional heights that Populate
        // applies.
        initialHeight = gameObject.transform.GetComponent<RectTransform>().rect.height;
    }

    void Update()
    {
    }

    public void SetPosition(Vector2 pos)
    {
        transform.localPosition = pos;
    }

    public void Populate(GoodSO good, int buttonStatus)
    {
        SetData();
        // A height under 10 is treated as not yet measured, for example before layout ran, so it
        // is read again here.
        if (initialHeight < 10.0f)
        {
            initialHeight = gameObject.transform.GetComponent<RectTransform>().rect.height;
        }
        // The id is resolved from the enum name through data rather than read from good.id.
        int goodID = data.GetGoodIdByName(good.name.ToString());
        
        
        title.text = GF.instance.AddSpaces(good.name.ToString());
        time.text = GF.instance.FormatTime(GameCtrl.instance.GetNewTimeGood(good.time, good.building.ToString()));

        count.text = data.GetGoodCount(goodID).ToString();
        gameObject.SetActive(true);
        description.gameObject.SetActive(false);
        txt_requiredGoods.gameObject.SetActive(false);
        need_1.SetActive(false);
        need_2.SetActive(false);
        need_1.SetActive(false);
        need_2.SetActive(false);
        // The panel starts at half height. Status 1 with a first ingredient restores full height,
        // and status 2 uses initialHeight / 1.5; e.g. 300 gives 150, 300 or 200.
        gameObject.transform.GetComponent<RectTransform>().sizeDelta =
            new Vector2(gameObject.transform.GetComponent<RectTransform>().sizeDelta.x,
                initialHeight / 2);
        // Status 1 lists ingredients and status 2 shows the unlock level; any other value leaves
        // only the base info at half height.
        if (buttonStatus == 1) //REQUEST
        {
            GoodSO need;
            int goodCount;
            // Settings.Goods.None marks an empty ingredient slot.
            if (good.need1 != Settings.Goods.None)
            {
                need = data.GetGoodSO(data.GetGoodIdByName(good.need1.ToString()));
                goodCount = data.GetGoodCount(data.GetGoodIdByName(need.name.ToString()));
                need_1.SetActive(true);
                need_1_img.sprite = need.sprite;
                // The have count is wrapped in a color tag chosen by GF.instance.GreenOrRed from
                // have versus need, then "/need" is appended; e.g. 3 of 5 gives a colored 3
                // followed by /5.
                need_1_txt.text = "<" + GF.instance.GreenOrRed(goodCount, good.value1) + ">" + goodCount + "</color>/" +
                                  good.value1;
                txt_requiredGoods.gameObject.SetActive(true);
                gameObject.transform.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(gameObject.transform.GetComponent<RectTransform>().sizeDelta.x,
                        initialHeight);
            }

            // Only the first ingredient changes the height, so a good with only need2 stays at
            // half height.
            if (good.need2 != Settings.Goods.None)
            {
                need = data.GetGoodSO(data.GetGoodIdByName(good.need2.ToString()));
                goodCount = data.GetGoodCount(data.GetGoodIdByName(need.name.ToString()));
                need_2.SetActive(true);
                need_2_img.sprite = need.sprite;
                need_2_txt.text = "<" + GF.instance.GreenOrRed(goodCount, good.value2) + ">" + goodCount + "</color>/" +
                                  good.value2;

                txt_requiredGoods.gameObject.SetActive(true);
            }
        }
        else if (buttonStatus == 2)
        {
            description.gameObject.SetActive(true);
            description.text = "Reach level " + good.unlockAt + " to unlock.";
            
            gameObject.transform.GetComponent<RectTransform>().sizeDelta =
                new Vector2(gameObject.transform.GetComponent<RectTransform>().sizeDelta.x,
                    initialHeight / 1.5f);
        }
        
        // The drag hint stays visible until every tutorial has ended.
        if (!TutorialCtrl.instance.EndOfAllTutorials())
        {
            this.tutorialDrag.SetActive(true);
        }
        else
        {
            this.tutorialDrag.SetActive(false);
        }
    }

    private void OnDrawGizmos()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
