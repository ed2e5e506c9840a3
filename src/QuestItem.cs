/*
 * Drives one row of the quest board. Init binds the row to a slot id and a quest from a QuestsList
 * and derives its money and star rewards. Populate then reads live progress from the shared
 * DataCtrl to fill the icon, description and count text, and shows either the go-to button or the
 * checkmark with the complete button. GoToClicked opens the left-bar page for the building tied to
 * the quest. CompleteClicked pays the rewards, records the completion and passes the slot id to
 * QuestsCtrl, which advances the slot and repopulates. Init must run before Populate or either
 * click handler, since they all read questSO and data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using TMPro;

public class QuestItem : MonoBehaviour
{
    public Image image;

    public TMP_Text txtDescription;
    public TMP_Text txtCount;
    public GameObject btnGoTo;
    public GameObject checkmark;
    public GameObject btnComplete;
    public TMP_Text txtStars;
    public TMP_Text txtMoney;

    public Sprite moneySprite;
    public Sprite passportSprite;
    public Sprite populationSprite;
    
    /// <summary>
    /// Current progress, shown against the quest amount; Populate sets it and compares it with that
    /// amount to decide whether the quest can be completed.
    /// </summary>
    private int count;
    private int level;
    /// <summary>
    /// Slot index into data.quests and into QuestsCtrl's lists, not a building id.
    /// </summary>
    private int id;
    /// <summary>
    /// Position of the current quest within its QuestsList; it also scales the money reward and is
    /// part of the recorded completion key.
    /// </summary>
    private int questIndex;
    private string itemName;
    private int stars;
    private int money;

    /// <summary>
    /// Cached game data, refreshed by SetData whenever GameCtrl holds a different DataCtrl
    /// instance.
    /// </summary>
    private DataCtrl data;
    private QuestSO questSO;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SetData() {
        // Reassigns when the cached reference is missing or stale, so later reads go to the
        // DataCtrl that GameCtrl currently holds.
        if(data == null || data != GameCtrl.instance.data)
            data = GameCtrl.instance.data;
    }

    public void Init(QuestsList _questList, int _questIndex, int _id) {
        questSO = _questList.quests[_questIndex];
        id = _id;
        questIndex = _questIndex;
        // Money grows linearly with the quest's position: with startValueMoney 100,
        // incrementalMoney 50 and index 2 it is 100 + 2 * 50 = 200. Stars use integer division, so
        // a starsDivider of 30 gives 200 / 30 = 6, and a divider of zero throws
        // DivideByZeroException.
        money = _questList.startValueMoney + _questIndex * _questList.incrementalMoney;
        stars = money / _questList.starsDivider;
        
        // Runs last so a replaced DataCtrl is picked up before Populate reads from it.
        SetData();
    }

    /// <summary>
    /// Goods and icons keep a 0.8 ratio fitted inside the frame. The building variants below
    /// envelope the frame so the art fills it and may be cropped, and production and landmark art
    /// use the wider 1.8 ratio.
    /// </summary>
    void SetImageToGoodType() {
        image.GetComponent<AspectRatioFitter>().aspectMode = AspectRatioFitter.AspectMode.FitInParent;
        image.GetComponent<AspectRatioFitter>().aspectRatio = 0.8f;
    }

    void SetImageToBuildingType() {
        image.GetComponent<AspectRatioFitter>().aspectMode = AspectRatioFitter.AspectMode.EnvelopeParent;
        image.GetComponent<AspectRatioFitter>().aspectRatio = 0.8f;
    }

    void SetImageToProductionBuildingType() {
        image.GetComponent<AspectRatioFitter>().aspectMode = AspectRatioFitter.AspectMode.EnvelopeParent;
        image.GetComponent<AspectRatioFitter>().aspectRatio = 1.8f;
    }

    public void Populate() {
        // Resets to the goods layout first, because rows are reused across quests and a building
        // branch below may have changed the fitter mode.
        SetImageToGoodType();

        // needed starts as the quest amount; the Airport branch can override it to 1.
        var needed = questSO.amount;
        float level = 0;
        int timeLeft = 0;
        bool revealed = false;

        if(questSO.type == Settings.QuestType.Build) {
            if(questSO.buildingType == Settings.BuildingTypes.Production) {
                SetImageToProductionBuildingType();
                image.sprite = data.GetProductionBuildingSOByName(questSO.buildingProduction.ToString()).sprite;
                level = data.GetBuildingProductionDataByName(questSO.buildingProduction.ToString()).level;
                timeLeft = data.GetBuildingProductionDataByName(questSO.buildingProduction.ToString()).timeLeft;
                revealed = data.GetBuildingProductionDataByName(questSO.buildingProduction.ToString()).revealed;
                // GameCtrl.GetRealLevel reduces the stored level, remaining time and revealed flag
                // to the level that counts for the quest; the same pattern repeats for each
                // building type.
                level = GameCtrl.instance.GetRealLevel(level, timeLeft, revealed);
                itemName = GF.instance.AddSpaces(questSO.buildingProduction.ToString());
            } else if(questSO.buildingType == Settings.BuildingTypes.Residency) {
                SetImageToBuildingType();
                image.sprite = data.GetResidencyBuildingSOByName(questSO.buildingResidency.ToString()).sprite;
                level = data.GetBuildingResidencyDataByName(questSO.buildingResidency.ToString()).level;
                timeLeft = data.GetBuildingResidencyDataByName(questSO.buildingResidency.ToString()).timeLeft;
                revealed = data.GetBuildingResidencyDataByName(questSO.buildingResidency.ToString()).revealed;
                level = GameCtrl.instance.GetRealLevel(level, timeLeft, revealed);
                itemName = GF.instance.AddSpaces(questSO.buildingResidency.ToString());
            } else if(questSO.buildingType == Settings.BuildingTypes.Industry) {
                SetImageToBuildingType();
                image.sprite = data.GetIndustryBuildingSOByName(questSO.buildingIndustry.ToString()).sprite;
                level = data.GetBuildingIndustryDataByName(questSO.buildingIndustry.ToString()).level;
                timeLeft = data.GetBuildingIndustryDataByName(questSO.buildingIndustry.ToString()).timeLeft;
                revealed = data.GetBuildingIndustryDataByName(questSO.buildingIndustry.ToString()).revealed;
                level = GameCtrl.instance.GetRealLevel(level, timeLeft, revealed);
                itemName = GF.instance.AddSpaces(questSO.buildingIndustry.ToString());
            } else if(questSO.buildingType == Settings.BuildingTypes.Services) {
                SetImageToBuildingType();
                image.sprite = data.GetServicesBuildingSOByName(questSO.buildingServices.ToString()).sprite;
                level = Mathf.FloorToInt(data.GetBuildingServicesDataByName(questSO.buildingServices.ToString()).level);
                level = data.GetBuildingServicesDataByName(questSO.buildingServices.ToString()).level;
                timeLeft = data.GetBuildingServicesDataByName(questSO.buildingServices.ToString()).timeLeft;
                revealed = data.GetBuildingServicesDataByName(questSO.buildingServices.ToString()).revealed;
                level = GameCtrl.instance.GetRealLevel(level, timeLeft, revealed);
                itemName = GF.instance.AddSpaces(questSO.buildingServices.ToString());
            } else if(questSO.buildingType == Settings.BuildingTypes.Landmarks) {
                SetImageToProductionBuildingType();
                image.sprite = data.GetLandmarksBuildingSOByName(questSO.buildingLandmarks.ToString()).sprite;
                level = data.GetBuildingLandmarksDataByName(questSO.buildingLandmarks.ToString()).level;
                timeLeft = data.GetBuildingLandmarksDataByName(questSO.buildingLandmarks.ToString()).timeLeft;
                revealed = data.GetBuildingLandmarksDataByName(questSO.buildingLandmarks.ToString()).revealed;
                level = GameCtrl.instance.GetRealLevel(level, timeLeft, revealed);
                // The Airport is treated as a single build goal: a real level of 7 or more counts
                // as 1 of 1 and anything lower as 0 of 1, so the row reads Build and completes
                // once level 7 is reached.
                if(questSO.buildingLandmarks == Settings.BuildingLandmarks.Airport) {
                    if(level < 7)
                        level = 0;
                    else
                        level = 1;
                    needed = 1;
                }
                itemName = GF.instance.AddSpaces(questSO.buildingLandmarks.ToString());
            }

            // The cast truncates the float level toward zero, so 2.9 counts as 2.
            count = (int)level;
            // An amount of 1 reads as building the item; any other amount reads as upgrading it to
            // that level.
            if(needed == 1)
                txtDescription.text = "Build\n" + itemName;
            else
                txtDescription.text = "Upgrade\n" + itemName + " to level " + needed;
        } else if(questSO.type == Settings.QuestType.Deliver) {
            // A good takes priority over a passport; if both are None, count and itemName keep
            // their values from the previous Populate.
            if(questSO.good != Settings.Goods.None) {
                image.sprite = data.GetGoodByName(questSO.good.ToString()).sprite;
                itemName = GF.instance.AddSpaces(questSO.good.ToString());
                // Progress is the stored count of the good, looked up by the good's id.
                count = data.GetGoodCount(data.GetGoodByName(questSO.good.ToString()).id);
            } else if(questSO.passport != Settings.Passports.None) {
                image.sprite = passportSprite;
                itemName = GF.instance.AddSpaces(questSO.passport.ToString());
                count = data.passports;
            }

            // Deliver and Have display alike; they differ only in CompleteClicked, where Deliver
            // removes the goods from storage.
            txtDescription.text = "Deliver\n" + itemName;
        } else if(questSO.type == Settings.QuestType.Have) {
            if(questSO.good != Settings.Goods.None) {
                image.sprite = data.GetGoodByName(questSO.good.ToString()).sprite;
                itemName = GF.instance.AddSpaces(questSO.good.ToString());
                count = data.GetGoodCount(data.GetGoodByName(questSO.good.ToString()).id);
            } else if(questSO.passport != Settings.Passports.None) {
                image.sprite = passportSprite;
                itemName = GF.instance.AddSpaces(questSO.passport.ToString());
                count = data.passports;
            }

            txtDescription.text = "Have\n" + itemName;
        } else if(questSO.type == Settings.QuestType.Initiative) {
            itemName = GF.instance.AddSpaces(questSO.buildingType.ToString());
            image.sprite = moneySprite;

            if(needed == 1)
                txtDescription.text = "Complete\n" + needed + " " + itemName + " Initiative";
            else
                txtDescription.text = "Complete\n" + needed + " " + itemName + " Initiatives";
            
            // The first time an Initiative quest is shown in this slot, counting for its building
            // type is switched on and the counter is zeroed. Later calls leave the running counter
            // alone and only read it. CompleteClicked switches the flag off, so the next
            // Initiative quest starts again from 0.
            if(questSO.buildingType == Settings.BuildingTypes.Residency) {
                if(!data.quests[id].countResidencyInitiatives) {
                    data.quests[id].countResidencyInitiatives = true;
                    data.quests[id].indexResidencyInitiatives = 0;
                }
                count = data.quests[id].indexResidencyInitiatives;
            } else if(questSO.buildingType == Settings.BuildingTypes.Industry) {
                if(!data.quests[id].countIndustryInitiatives) {
                    data.quests[id].countIndustryInitiatives = true;
                    data.quests[id].indexIndustryInitiatives = 0;
                }
                count = data.quests[id].indexIndustryInitiatives;
            } else if(questSO.buildingType == Settings.BuildingTypes.Services) {
                if(!data.quests[id].countServicesInitiatives) {
                    data.quests[id].countServicesInitiatives = true;
                    data.quests[id].indexServicesInitiatives = 0;
                }
                count = data.quests[id].indexServicesInitiatives;
            }
        } else if(questSO.type == Settings.QuestType.Population) {
            // Population quests compare the current population directly with the amount.
            image.sprite = populationSprite;

            txtDescription.text = "Reach population of\n" + needed + " citizens";
            count = data.population;
        }

        // The content of the opening tag comes from GF.GreenOrRed for count against needed, and
        // the tag is closed by </color>; with count 3 and needed 5 the visible text is 3/5.
        txtCount.text = "<" + GF.instance.GreenOrRed(count, needed) + ">" + count + "/" + needed + "</color>";
        txtStars.text = stars.ToString();
        txtMoney.text = money.ToString();

        // Reaching or passing the amount swaps the go-to button for the checkmark and complete
        // button; there is no upper clamp, so 7/5 also counts as done.
        if(count >= needed) {
            btnGoTo.SetActive(false);
            checkmark.SetActive(true);
            btnComplete.SetActive(true);
        } else {
            btnGoTo.SetActive(true);
            checkmark.SetActive(false);
            btnComplete.SetActive(false);
        }
    }

    public void GoToClicked() {
        // This local id holds a building id and hides the slot field of the same name within this
        // method.
        int id;

        // Population quests share this branch, so they open a page only if their buildingType is
        // set; with None, no page opens.
        if(questSO.type == Settings.QuestType.Build || questSO.type == Settings.QuestType.Initiative || questSO.type == Settings.QuestType.Population) {
            if(questSO.buildingType == Settings.BuildingTypes.Production) {
                id = data.GetProductionBuildingIdByName(questSO.buildingProduction.ToString());
                GameCtrl.instance.leftBarCtrl.ShowSpecificProductionPage(id);
            } else if(questSO.buildingType == Settings.BuildingTypes.Residency) {
                id = data.GetResidencyBuildingIdByName(questSO.buildingResidency.ToString());
                // Residency, Industry and Services pages also set GameCtrl.buildingToHighlight;
                // Production and Landmarks pages do not.
                GameCtrl.instance.buildingToHighlight = id;
                GameCtrl.instance.leftBarCtrl.ShowSpecificResidencyPage(id);
            } else if(questSO.buildingType == Settings.BuildingTypes.Industry) {
                id = data.GetIndustryBuildingIdByName(questSO.buildingIndustry.ToString());
                GameCtrl.instance.buildingToHighlight = id;
                GameCtrl.instance.leftBarCtrl.ShowSpecificIndustryPage(id);
            } else if(questSO.buildingType == Settings.BuildingTypes.Services) {
                id = data.GetServicesBuildingIdByName(questSO.buildingServices.ToString());
                GameCtrl.instance.buildingToHighlight = id;
                GameCtrl.instance.leftBarCtrl.ShowSpecificServicesPage(id);
            } else if(questSO.buildingType == Settings.BuildingTypes.Landmarks) {
                id = data.GetLandmarksBuildingIdByName(questSO.buildingLandmarks.ToString());
                GameCtrl.instance.leftBarCtrl.ShowSpecificLandmarksPage(id);
            }
        } else if(questSO.type == Settings.QuestType.Deliver || questSO.type == Settings.QuestType.Have) {
            if(questSO.good != Settings.Goods.None) {
                if(questSO.buildingType == Settings.BuildingTypes.Residency) {
                    id = data.GetResidencyBuildingIdByName(questSO.buildingResidency.ToString());
                    GameCtrl.instance.buildingToHighlight = id;
                    GameCtrl.instance.leftBarCtrl.ShowSpecificResidencyPage(id);
                } else if(questSO.buildingType == Settings.BuildingTypes.Industry) {
                    id = data.GetIndustryBuildingIdByName(questSO.buildingIndustry.ToString());
                    GameCtrl.instance.buildingToHighlight = id;
                    GameCtrl.instance.leftBarCtrl.ShowSpecificIndustryPage(id);
                } else {
                    // For any other building type, the page opened is that of the production
                    // building named by the good's building field.
                    id = data.GetProductionBuildingIdByName(data.GetGoodByName(questSO.good.ToString()).building.ToString());
                    GameCtrl.instance.leftBarCtrl.ShowSpecificProductionPage(id);
                }
            } else if(questSO.passport != Settings.Passports.None) {
                // Passport quests lead to the Airport landmark page.
                id = data.GetLandmarksBuildingIdByName(Settings.BuildingLandmarks.Airport.ToString());
                GameCtrl.instance.leftBarCtrl.ShowSpecificLandmarksPage(id);
            }
        }

        // Notifies the board after the page switch, even when no branch matched.
        QuestsCtrl.instance.GoToClicked();
    }

    public void CompleteClicked() {
        // Clears the initiative counting flag for the quest's building type, so the next
        // Initiative quest in this slot restarts its counter in Populate.
        if(questSO.buildingType == Settings.BuildingTypes.Residency) {
            data.quests[id].countResidencyInitiatives = false;
        } else if(questSO.buildingType == Settings.BuildingTypes.Industry) {
            data.quests[id].countIndustryInitiatives = false;
        } else if(questSO.buildingType == Settings.BuildingTypes.Services) {
            data.quests[id].countServicesInitiatives = false;
        }

        // Only Deliver quests for a good remove the amount from storage; Have quests and passport
        // deliveries take nothing.
        if(questSO.type == Settings.QuestType.Deliver) {
            if(questSO.good != Settings.Goods.None) {
                data.UpdateStorage(data.GetGoodIdByName(questSO.good.ToString()), -questSO.amount);
            }
        }
        // The rewards are those computed in Init, and the collect animations start from the
        // complete button's position.
        data.UpdateStars(stars);
        GameCtrl.instance.ShowStarsCollectedAnimation(btnComplete.transform.position);

        data.UpdateMoney(money);
        GameCtrl.instance.ShowMoneyCollectedAnimation(btnComplete.transform.position);

        // The server key combines slot and quest index, so slot 1 with quest index 4 gives
        // Quest_1_4; the same pair is sent as an analytics event.
        GameCtrl.instance.serverCtrl.RecordOnServer("Quest_" + id + "_" + questIndex);
        Analytics.CustomEvent("QuestCompleted", new Dictionary<string, object>
        {
            { "ID", id },
            { "Index", questIndex }
        });

        // Must come last, because QuestsCtrl advances the slot index and repopulates, which
        // re-initialises this row with the next quest.
        QuestsCtrl.instance.CompleteClicked(id);
    }
}
