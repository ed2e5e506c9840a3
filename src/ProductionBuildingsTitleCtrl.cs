/*
 * Runs the title card on an unbuilt production plot. Init(Needs) stores the build needs and shows
 * the first need's good and count, the population bonus and the money cost, then shows the card.
 * BuildClicked builds through notBuiltAreaCtrl when the shown need is covered. Otherwise it opens
 * NotEnoughResourcesPanel with the "production" branch and the full needs.
 */
using UnityEngine;
using TMPro;

public class ProductionBuildingsTitleCtrl : MonoBehaviour
{
    public GameObject need;
    public NotBuiltAreaCtrl notBuiltAreaCtrl;
    public TMP_Text txt_population;
    public TMP_Text txt_money;
    public GameObject buildBtn;
    public GameObject popup;

    private Needs allNeeds;
    private DataCtrl data;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        
    }


    public void Show()
    {
        gameObject.SetActive(true);
        popup.SetActive(false);

        

        // When selectedTop is 1, the button appears only if the goods suffice. For any other value
        // it is always shown.
        if(GameCtrl.instance.selectedTop == 1)
        {
            if (HaveEnoughGoods())
            {
                buildBtn.SetActive(true);
            }
            else
            {
                buildBtn.SetActive(false);
            }
        }
        else
        {
            buildBtn.SetActive(true);
        }
        
        
    }


    public void ShowPopup()
    {
        popup.SetActive(true);
    }

    public void HidePopup()
    {
        popup.SetActive(false);
    }

    /// <summary>
    /// The check and the storage update look only at the single need slot, which holds needs[0].
    /// </summary>
    public void BuildClicked()
    {
        if (HaveEnoughGoods())
        {
            Hide();
            notBuiltAreaCtrl.BuildClicked();
            // Runs after the build call, through the need slot's own UpdateStorage.
            UpdateStorage();
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject(Settings.BuildingCategories.production.ToString());
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
        
    }

    private void UpdateStorage()
    {
        need.GetComponent<NeedBuildingPrefab>().UpdateStorage();
    }


    private bool HaveEnoughGoods()
    {
        bool haveEnough = true;

        if (!need.gameObject.GetComponent<NeedBuildingPrefab>().HaveEnough())
        {
            haveEnough = false;
        }

        return haveEnough;
    }


    private void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(Needs _allNeeds)
    {        
        allNeeds = _allNeeds;
        SetData();

        PopulateNeeds(allNeeds);
        Show();
    }

    /// <summary>
    /// Reuses the needs from an earlier Init(Needs) call. Without that call, allNeeds is null.
    /// </summary>
    public void Init()
    {        
        PopulateNeeds(allNeeds);
    }

    private void PopulateNeeds(Needs allNeeds)
    {       
        // Needs at least one entry, since needs[0] is read.
        GoodSO good = data.GetGoodByName(allNeeds.needs[0].name.ToString());
        need.GetComponent<NeedBuildingPrefab>().Init(good, allNeeds.needs[0].count);

        // Shows the star bonus as a percentage, so 5 stars display as "+5%".
        txt_population.text = "+" + allNeeds.stars + "%";
        // "n0" adds group separators and no decimals, so 12500 shows as "12,500" under an English
        // culture.
        txt_money.text = allNeeds.money.ToString("n0");
    }

    public void CrystalClicked()
    {
    }

}
