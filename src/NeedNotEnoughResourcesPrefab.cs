/*
 * Shows one good the player lacks: stock against requirement, a crystal price for the shortfall,
 * and an optional button that leads to where the good is made. Init takes the good's id straight
 * from the asset and fills the row. SetBuildingsObject records which building panel to refresh
 * after a crystal purchase. CrystalClicked spends crystals to add the missing amount, then
 * refreshes the not-enough-resources panel, the panel named by branch and the timers. If crystals
 * are short, it closes the panel and opens the shop instead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DoozyUI;

public class NeedNotEnoughResourcesPrefab : MonoBehaviour
{
    Settings.Goods need;
    int min, total;
    int goodID;
    DataCtrl data;
    GoodSO good;
    public Image img;
    public TMP_Text txt;
    public GameObject cost_go;
    public GameObject btn_make;
    public TMP_Text txt_cost;
    int cost;
    string branch;

    void Start()
    {
        
    }


    void Update()
    {
        
    }

    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data) {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(GoodSO _good, int _min)
    {
        good = _good;
        min = _min;
        SetData();
        goodID = good.id;
        Populate();
    }

    public void SetBuildingsObject(string _branch)
    {
        branch = _branch;
    }

    private void Populate()
    {
        if(min == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        total = data.GetGoodCount(goodID);
        
        txt.text = "<" + GF.instance.GreenOrRed(total, min) + ">" + total + "/" + min + "</color>";
        img.sprite = good.sprite;
       
        // The price is starsReward per missing unit: starsReward 3 with 10 needed and 4 held gives
        // 3 * 6 = 18. Stock at or above the need gives zero or less, which hides the cost block.
        cost = good.starsReward * (min - total);

        if (cost > 0)
        {
            cost_go.SetActive(true);
            // Goods of the Others supply type get a make button only for the six goods that
            // MakeClicked sends to fixed buildings. Every other supply type gets one that opens
            // its production building.
            if(good.building == Settings.BuildingSupplyTypes.Others)
            {
                if (good.name == Settings.Goods.Briefcase || good.name == Settings.Goods.Contract || good.name == Settings.Goods.Conference)
                {
                    btn_make.SetActive(true);
                }
                else if (good.name == Settings.Goods.Cab || good.name == Settings.Goods.Jersey || good.name == Settings.Goods.Burger)
                {
                    btn_make.SetActive(true);
                }
                else
                {
                    btn_make.SetActive(false);
                }
            }
            else
            {
                btn_make.SetActive(true);
            }
            txt_cost.text = cost.ToString();
        }
        else
        {
            cost_go.SetActive(false);
            btn_make.SetActive(false);
        }
       
    }

    public bool HaveEnough()
    {
        if (min <= total)
            return true;
        else
            return false;
    }

    public void UpdateStorage()
    {
        data.UpdateStorage(goodID, -min);
    }

    public void CrystalClicked()
    {
        // Uses the cost and total from the last Populate, so the purchase covers the shortfall as
        // it stood then.
        if ((data.crystals - cost) >= 0)
        {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "NotEnoughResources", cost);
            // Adds min - total units, which is the shortfall that cost was priced on.
            data.UpdateStorage(goodID, (min - total));
            NotEnoughResourcesPanel.instance.PopulateNeeds();
            
            // Branch names must match exactly. "productionTopBar" and any unknown value refresh no
            // building panel.
            if(branch == "productionTopBar")
            {
            }
            else if (branch == "production")
            {
                GameCtrl.instance.notBuiltAreaCtrl.productionBuildingsTitleCtrl.Init();
            }
            else if (branch == "industry")
            {
                GameCtrl.instance.industryBuildingsPanel.CheckInitiatives();
                GameCtrl.instance.industryBuildingsTitle.Init();
            }
            else if (branch == "residency")
            {
                GameCtrl.instance.residencyBuildingsPanel.CheckInitiatives();
                GameCtrl.instance.residencyBuildingsTitle.Init();
            }
            else if (branch == "services")
            {
                GameCtrl.instance.servicesBuildingsPanel.CheckInitiatives();
                GameCtrl.instance.servicesBuildingsTitle.Init();
            }
            else if (branch == "landmarks")
            {
                GameCtrl.instance.landmarksCtrl.Init();
            }

            TimerCtrl.instance.DoUpdate();
        }
        else
        {
            NotEnoughResourcesPanel.instance.Hide();
            GameCtrl.instance.shopPanelCtrl.Show();
        }

    }

    public void MakeClicked()
    {
        

        // 28 and 46 are the building ids opened on the industry and residency pages. Only those
        // two cases store the id in GameCtrl.buildingToHighlight, while other goods look up their
        // production building from the supply type's name.
        int buildingToHighlight = -1;
        if (good.name == Settings.Goods.Briefcase || good.name == Settings.Goods.Contract || good.name == Settings.Goods.Conference)
        {
            buildingToHighlight = 28;
            GameCtrl.instance.buildingToHighlight = buildingToHighlight;
            GameCtrl.instance.leftBarCtrl.ShowSpecificIndustryPage(buildingToHighlight);
        }
        else if(good.name == Settings.Goods.Cab || good.name == Settings.Goods.Jersey || good.name == Settings.Goods.Burger)
        {
            buildingToHighlight = 46;
            GameCtrl.instance.buildingToHighlight = buildingToHighlight;
            GameCtrl.instance.leftBarCtrl.ShowSpecificResidencyPage(buildingToHighlight);
        }
        else
        {
            buildingToHighlight = data.GetProductionBuildingIdByName(good.building.ToString());
            GameCtrl.instance.leftBarCtrl.ShowSpecificProductionPage(buildingToHighlight);
        }

        NotEnoughResourcesPanel.instance.Hide();

        
    }

    public void ShowPopup()
    {
        // The good's enum name is passed through GF.AddSpaces before being shown.
        GameCtrl.instance.goodInfoPanel.Show(GF.instance.AddSpaces(good.name.ToString()), good.description);
    }

    public void HidePopup()
    {
        GameCtrl.instance.goodInfoPanel.Hide();
    }


}
