/*
 * Fills the central area for the section in GameCtrl.selectedLeft. The production section (0)
 * draws the selected building, its goods and its slots from
 * ScriptableObjects.buildingsProduction[selectedTop] and saved data; sections 1 to 5 hide those
 * and each show one section controller. Goods and slots appear only for a building above level 0
 * that is revealed; otherwise the not-built area is set up. Pressing a good button opens a details
 * panel beside it, and releasing hides it.
 */
using UnityEngine;
using TMPro;

public class MiddleAreaCtrl : MonoBehaviour
{
    public static MiddleAreaCtrl instance;

    public GameObject bg_trees;

    /// <summary>
    /// The good button currently pressed; PositionGoodDetails measures it through
    /// rect_m_goodButton.
    /// </summary>
    private GameObject m_goodButton;

    public GameObject goods_details;
    public TitleAreaCtrl titleAreaCtrl;
    public GoodsAreaCtrl goodsAreaCtrl;
    public BuildingAreaCtrl buildingAreaCtrl;
    public SlotsAreaCtrl slotsAreaCtrl;
    public ProductionButtonsCtrl productionButtonsCtrl;
    public NotBuiltAreaCtrl notBuiltAreaCtrl;
    public IndustryCtrl industryCtrl;
    public ResidencyCtrl residencyCtrl;
    public ServicesCtrl servicesCtrl;
    public LandmarksCtrl landmarksCtrl;
    public QuestsCtrl questsCtrl;

    RectTransform rect_good_details;
    RectTransform rect_m_goodButton;



    DataCtrl data;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame so data follows GameCtrl if it swaps its data object.
        SetData ();
    }
    
    void SetData ()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Populate ()
    {
        SetData ();

        // Cached here for ButtonDown and PositionGoodDetails, so Populate must run before a good
        // button is pressed.
        rect_good_details = goods_details.GetComponent <RectTransform> ();
        
        this.gameObject.SetActive (true);

        // Everything is hidden first, then each branch turns back on what its section needs.
        titleAreaCtrl.gameObject.SetActive (false);
        goods_details.SetActive (false);
        buildingAreaCtrl.gameObject.SetActive (false);
        notBuiltAreaCtrl.gameObject.SetActive (false);

        if (GameCtrl.instance.selectedLeft == 0)
        {
            // Trees show only behind the production and landmarks sections.
            bg_trees.SetActive (true);

            buildingAreaCtrl.gameObject.SetActive (true);
            
            PopulateGoods (true);
            PopulateSlots (true);
            PopulateBuilding (ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop].sprite);
            PopulateTitle (ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop].name.ToString());

            industryCtrl.Hide ();
            residencyCtrl.Hide ();
            servicesCtrl.Hide ();
            landmarksCtrl.Hide ();
            questsCtrl.Hide ();
        }
        else if (GameCtrl.instance.selectedLeft == 1)
        {
            bg_trees.SetActive (false);

            PopulateGoods (false);
            PopulateSlots (false);
            titleAreaCtrl.gameObject.SetActive (false);

            industryCtrl.Show ();
            residencyCtrl.Hide ();
            servicesCtrl.Hide ();
            landmarksCtrl.Hide ();
            questsCtrl.Hide ();
        }
        else if (GameCtrl.instance.selectedLeft == 2)
        {
            bg_trees.SetActive (false);

            PopulateGoods (false);
            PopulateSlots (false);
            titleAreaCtrl.gameObject.SetActive (false);

            industryCtrl.Hide ();
            residencyCtrl.Show ();
            servicesCtrl.Hide ();
            landmarksCtrl.Hide ();
            questsCtrl.Hide ();
        }
        else if (GameCtrl.instance.selectedLeft == 3)
        {
            bg_trees.SetActive (false);

            PopulateGoods (false);
            PopulateSlots (false);
            titleAreaCtrl.gameObject.SetActive (false);

            industryCtrl.Hide ();
            residencyCtrl.Hide ();
            servicesCtrl.Show ();
            landmarksCtrl.Hide ();
            questsCtrl.Hide ();
        }
        else if (GameCtrl.instance.selectedLeft == 4)
        {
            bg_trees.SetActive (true);

            PopulateGoods (false);
            PopulateSlots (false);
            titleAreaCtrl.gameObject.SetActive (false);

            industryCtrl.Hide ();
            residencyCtrl.Hide ();
            servicesCtrl.Hide ();
            // The landmarks section opens at page 0; PopulateSpecificLandmarks can show another
            // page afterwards.
            landmarksCtrl.Show (0);
            questsCtrl.Hide ();
        }
        else if (GameCtrl.instance.selectedLeft == 5)
        {
            bg_trees.SetActive (false);

            PopulateGoods (false);
            PopulateSlots (false);
            titleAreaCtrl.gameObject.SetActive (false);

            industryCtrl.Hide ();
            residencyCtrl.Hide ();
            servicesCtrl.Hide ();
            landmarksCtrl.Hide ();
            questsCtrl.Show ();
        }

        // Sizes are updated after the branch so they reflect what is now active.
        SlotsAreaResizer.instance.UpdateSizes ();
    }

    public void PopulateSpecificLandmarks (int id)
    {
        landmarksCtrl.Show (id);
    }

    void PopulateTitle (string _name)
    {
        titleAreaCtrl.Populate (_name);
    }

    void PopulateBuilding (Sprite _sprite)
    {
        // Passes the building's saved level and revealed flag along with its sprite.
        buildingAreaCtrl.Populate (_sprite, data.buildingsProduction[GameCtrl.instance.selectedTop].level, data.buildingsProduction[GameCtrl.instance.selectedTop].revealed);
    }
    
    void PopulateSlots (bool val)
    {
        // Coroutines from the previous page are stopped before the slots are shown or hidden.
        slotsAreaCtrl.StopAllCoroutines ();

        if (val)
        {
            // Level 0 or not revealed counts as not built, so the slots hide and the not-built
            // area is set up for that building.
            if (data.buildingsProduction[GameCtrl.instance.selectedTop].level == 0 || data.buildingsProduction[GameCtrl.instance.selectedTop].revealed == false)
            {
                slotsAreaCtrl.Hide();

                notBuiltAreaCtrl.Init (ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop]);
            }
            else
            {
                slotsAreaCtrl.Populate();
                notBuiltAreaCtrl.Hide ();
                // The building's sound plays each time the built slots are shown.
                SoundsCtrl.instance.PlaySound (ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop].sound);
            }
        }
        else 
        {
            slotsAreaCtrl.Hide();
        }        
    }

    public void PopulateGoods (bool val) 
    {
        if (val)
        {
            // Uses the same not-built test as PopulateSlots; only a built, revealed building shows
            // its goods.
            if (data.buildingsProduction[GameCtrl.instance.selectedTop].level == 0 || data.buildingsProduction[GameCtrl.instance.selectedTop].revealed == false)
            {
                goodsAreaCtrl.Hide ();
            }
            else 
            {
                GoodSO[] goods = ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop].goods;
                goodsAreaCtrl.PopulateGoods (goods);       
            }
        }
        else 
        {
            goodsAreaCtrl.Hide ();
        }
    }

    public void LeftClicked ()
    {
        if (GameCtrl.instance.selectedLeft == 0 )
        {
            GameCtrl.instance.selectedTop--;
            // Clamped at 0, so the first building stays selected.
            if (GameCtrl.instance.selectedTop < 0)
            {
                GameCtrl.instance.selectedTop = 0;
            }

            productionButtonsCtrl.ItemClicked ();
        }
    }

    public void RightClicked ()
    {
        if (GameCtrl.instance.selectedLeft == 0)
        {
            GameCtrl.instance.selectedTop++;
            // The upper limit is Length-2; with 6 entries, the highest index reached is 4.
            if (GameCtrl.instance.selectedTop > ScriptableObjects.instance.buildingsProduction.Length-2)
            {
                GameCtrl.instance.selectedTop = ScriptableObjects.instance.buildingsProduction.Length-2;
            }

            productionButtonsCtrl.ItemClicked ();
        }
    }    

    public void ButtonDown (GameObject button)
    {
        m_goodButton = button;

        GoodSO goodSO = m_goodButton.GetComponent <GoodCtrl> ().goodSO;

        // The good id is looked up by name, and the details come from data.GetGoodSO rather than
        // from the button's own goodSO.
        int id = data.GetGoodIdByName (goodSO.name.ToString());
        
        PopulateGoodDetails (data.GetGoodSO (id), m_goodButton.GetComponent <GoodCtrl> ().buttonStatus);
        
        rect_m_goodButton = m_goodButton.GetComponent <RectTransform> ();

        goods_details.SetActive (true);

        PositionGoodDetails ();
    }

    public void ButtonUp ()
    {
        goods_details.SetActive (false);
    }

    void PositionGoodDetails ()
    {
        // The offset is 0.75 of half the button width plus half the panel width. A button 100 wide
        // and a panel 300 wide give 37.5 + 150 = 187.5 to the right. If the panel centre then lies
        // past 75% of the screen width, the panel moves the same distance to the left instead.
        Vector3 rightPosition = Vector3.zero;

        //Right
        rightPosition.x = RectTransformToScreenSpace (rect_m_goodButton).width/2 * 0.75f 
        + RectTransformToScreenSpace (rect_good_details).width/2
        ;
        
        rect_good_details.position = rect_m_goodButton.position + rightPosition;

        if (Camera.main.WorldToScreenPoint (rect_good_details.position).x > 0.75 * Screen.width)
        {
            rect_good_details.position = rect_m_goodButton.position - rightPosition;
        }
    }

    void PopulateGoodDetails (GoodSO good, int buttonStatus)
    {
        goods_details.GetComponent <GoodsDetailsCtrl> ().Populate (good, buttonStatus);
    }

    static Rect RectTransformToScreenSpace (RectTransform transform)
        {
            //for Screen-Space-Overlay
            Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
            // The size is rect size times lossyScale, and the rect is centred on position; only
            // its width is used here.
            return new Rect((Vector2)transform.position - (size * 0.5f), size);
        }
        
        //<summary>
        //Convert RectTransform to screen space A
        //only for Screen-Space-Overlay (not for Screen-Space-Camera and World-Space).
        //</summary>
        //<param name="transform">RectTransform</param>
        //<returns>Rect of screen space A</returns>
        static Rect RectTransformToScreenSpace2(RectTransform transform)
        {
            Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
            float x = transform.position.x + transform.anchoredPosition.x;
            // Flips y to count from the top of the screen, and adds anchoredPosition on both axes.
            float y = Screen.height - transform.position.y - transform.anchoredPosition.y;
            return new Rect(x, y, size.x, size.y);
        }
        
        //<summary>
        //Convert RectTransform to screen space B
        //only for Screen-Space-Overlay (not for Screen-Space-Camera and World-Space).
        //</summary>
        //<param name="transform">RectTransform</param>
        //<returns>Rect of screen space B</returns>
        static Rect RectTransformToScreenSpace3(RectTransform transform)
        {
            Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
            Rect rect = new Rect(transform.position.x, Screen.height - transform.position.y, size.x, size.y);
            // Shifts by the pivot so x,y is the top-left corner, with y counted from the top. For
            // example, size 200 by 100, pivot 0.5,0.5, position 400,300 and screen height 1080
            // give x 300 and y 730.
            rect.x -= (transform.pivot.x * size.x);
            rect.y -= ((1.0f - transform.pivot.y) * size.y);
            return rect;
        }
}
