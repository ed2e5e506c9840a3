/*
 * Awards a reward good each time the population passes a milestone. Awake builds a list of 72
 * thresholds, and Start turns them into PopulationMilestone entries. CheckMilestones walks forward
 * from the last index saved in the data. For every threshold the current population has reached,
 * it awards one good and shows the population panel. GetNextPopulation and GetPreviousPopulation
 * look up the thresholds around a population value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

[System.Serializable]
public class PopulationMilestone
{
    public int population;    
}

public class PopulationMilestones : MonoBehaviour
{
    public static PopulationMilestones instance;

    public List<PopulationMilestone> milestones = new List<PopulationMilestone>();
    public GoodSO goodSO;

    private DataCtrl data;

    private int coroutineIndex;

    private int incrementalInitial = 250;
    private int population = 250;
    private List<int> populationList = new List<int>() { 110, 250, 500};

    private int goodId;

    Coroutine checkMilestonesCoroutine;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        Init();
    }

    // Start is called before the first frame update
    void Start()
    {
        coroutineIndex = 0;
        AddMilestones();
    }

    /// <summary>
    /// Appends after any entries set in the inspector, and such entries would shift the indexes
    /// saved in lastLandmarkAwarderAt.
    /// </summary>
    private void AddMilestones()
    {
        string milestonesString = "";
        PopulationMilestone milestone;
        for (int i = 0; i < populationList.Count; i++)
        {
            milestone = new PopulationMilestone();
            milestone.population = populationList[i];
            milestones.Add(milestone);

            milestonesString += populationList[i] + ";";
        }
    }

    private void Init()
    {
        goodId = goodSO.id;
        // Each new threshold adds a growing step: 500+1*250=750, 750+2*250=1250, 1250+3*250=2000,
        // and so on up to 72 entries. This runs in Awake, so the list is complete before Start
        // reads it.
        for (int i = 3; i < 72; i++)
        {
            population = populationList[i - 1] + (i-2) * incrementalInitial;
            populationList.Add(population);
        }
    }

    private void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void CheckMilestones()
    {
        SetData();
        // Index i means milestone i has been awarded, and the check looks at i+1. Starting from an
        // index of 0, milestone 0 (110) is therefore never awarded.
        coroutineIndex = data.lastLandmarkAwarderAt;

        // Stops the previously started check before starting a new one from the saved index.
        if (checkMilestonesCoroutine != null)
        {
            StopCoroutine(checkMilestonesCoroutine);
            checkMilestonesCoroutine = null;
        }
        checkMilestonesCoroutine = StartCoroutine(CheckMilestone());
    }
    
    /// <summary>
    /// Uses the data reference set by CheckMilestones, which is still null before that first call.
    /// </summary>
    public void CollectSupplyGood(int id, int count)
    {
        data.UpdateStorage(id, count);
    }

    private IEnumerator CheckMilestone()
    {
        yield return new WaitForSeconds(0.1f);
        
        // For example, a saved index of 0 and a population of 600 award 250 and then 500, saving
        // index 2. The check then stops at 750. Each step waits 0.1 s.
        if ( coroutineIndex < milestones.Count-1)
        {
            bool increaseIndex = true;
            if (data.population >= milestones[coroutineIndex + 1].population)
            {
                data.UpdateStorage(goodId, 1);
                GameCtrl.instance.ShowGoodCollectedAnimation(goodId, Vector2.zero);
                data.lastLandmarkAwarderAt = coroutineIndex + 1;
                // Called before the index increases, because PopulationUpgraded reports
                // milestones[coroutineIndex + 1].
                PopulationUpgraded();
                increaseIndex = true;
            }
            else
            {
                increaseIndex = false;
            }

            if (increaseIndex)
            {
                coroutineIndex++;
                StartCoroutine(CheckMilestone());
            }

        }
    }

    private void PopulationUpgraded()
    {
        GameCtrl.instance.panelPopulationUpgrade.Show();
        Analytics.CustomEvent("Population", new System.Collections.Generic.Dictionary<string, object> {
            { "Population", milestones[coroutineIndex+1].population }
        });
    }

    /// <summary>
    /// Returns the first threshold above pop, so 250 gives 500. Once pop reaches the last threshold
    /// it returns 0.
    /// </summary>
    public int GetNextPopulation(int pop)
    {
        for (int i = 0; i < milestones.Count; i++)
        {
            if (pop < milestones[i].population)
            {
                return milestones[i].population;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the highest threshold not above pop. 600 gives 500, 100 gives 0, and any value past
    /// the end gives the last threshold.
    /// </summary>
    public int GetPreviousPopulation(int pop)
    {
        for (int i = 0; i < milestones.Count; i++)
        {
            
            if (pop < milestones[i].population)
            {
                if (i == 0)
                {
                    return 0;
                }
                return milestones[i - 1].population;
            }
        }
        return milestones[milestones.Count - 1].population;
    }
}
