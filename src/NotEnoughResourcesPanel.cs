/*
 * Lists the goods a player still lacks for a build. A caller first passes a branch string with
 * SetBuildingsObject and then calls Populate with the full needs. Populate shows the panel, caches
 * the child slots under needsGO once, and fills one slot for each unmet need, passing the branch
 * on to that slot. Slots whose need is already met, or that have no matching need, are hidden. If
 * no need is unmet, the panel hides itself again.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;
using TMPro;

public class NotEnoughResourcesPanel : MonoBehaviour
{
    public static NotEnoughResourcesPanel instance;

    public GameObject needsGO;
    private List<GameObject> needs;
    private Needs allNeeds;
    private DataCtrl data;
    private NeedNotEnoughResourcesPrefab need;
    private string branch;

    /// <summary>
    /// Keeps the first instance, so a later copy leaves the static reference unchanged.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        
    }

    public void SetBuildingsObject(string _branch)
    {
        branch = _branch;
    }


    public void Show()
    {
        gameObject.SetActive(true);
        GameCtrl.instance.notEnoughResourcesPanelVisible = true;
        AnalyticsEvent.ScreenVisit("NotEnoughResources");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        GameCtrl.instance.notEnoughResourcesPanelVisible = false;
    }

    private void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Populate(Needs _allNeeds)
    {
        Show();
        Init();
        allNeeds = _allNeeds;
        SetData();

        gameObject.SetActive(true);
        PopulateNeeds();
    }


    /// <summary>
    /// Child slots are read only on the first call, so children added under needsGO later are never
    /// picked up.
    /// </summary>
    private void Init()
    {
        if (needs != null)
        {
            return;
        }

        needs = new List<GameObject>();

        foreach (Transform go in needsGO.transform)
        {
            needs.Add(go.gameObject);
        }
    }

    public void PopulateNeeds()
    {
        int foundNeeds = 0;
        // Slot i shows need i, so needs past the slot count are never shown. With three slots and
        // two needs where the first is met, slot 0 is hidden, slot 1 is filled and slot 2 is
        // hidden. foundNeeds ends at 1 and the panel stays open.
        for (int i = 0; i < needs.Count; i++)        
        {
            need = needs[i].GetComponent<NeedNotEnoughResourcesPrefab>();

            if (i < allNeeds.needs.Count)
            {
                if (GameCtrl.instance.HaveEnoughGood(allNeeds.needs[i]))
                {
                    need.gameObject.SetActive(false);
                }
                else
                {
                    GoodSO good = data.GetGoodByName(allNeeds.needs[i].name.ToString());
                    need.Init(good, allNeeds.needs[i].count);
                    need.SetBuildingsObject(branch);
                    need.gameObject.SetActive(true);
                    foundNeeds++;
                }
            }
            else
            {
                need.gameObject.SetActive(false);
            }
        }

        // Reached when every listed need is already covered, so the panel is never left open with
        // no rows.
        if (foundNeeds == 0)
        {
            Hide();
        }
    }
}
