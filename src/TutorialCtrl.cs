/*
 * Runs named tutorial sequences step by step. InitTutorials picks a step list from TutorialData
 * and a start index from data.tutorialIndexes, and returns early when the sequence is finished or
 * its preconditions fail. ShowQuest then shows one step, types its description into the bubble
 * and, for Button and Drag steps, masks everything but the step's button. A background click goes
 * through BGClicked and NextQuest, which advance and save the index before showing the next step.
 * Once the index passes the list, HideTutorial closes the panel and re-enables scrolling. Some
 * steps also edit the shared game data so the player can complete them.
 */
using Stores;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using TMPro;

public class TutorialCtrl : MonoBehaviour
{
    public static TutorialCtrl instance;
    public GameObject assistant;
    public GameObject bubble;
    public TMP_Text bubbleText;

    public ArrowCtrl arrowCtrl;
    public ArrowCtrl arrowCtrlToSlot;
    public HoleResizer holeResizer;
    public BlackMasker blackMasker;
    public GameObject bg;
    public List<ScrollRect> scrollRects;
    public AnimationGoodToSlotCtrl animationGoodToSlotCtrl;

    DataCtrl data;
    TutorialData tutorialData;
    public float moveDuration = 0.3f;
    /// <summary>
    /// Set in BGClicked and cleared at the end of ShowQuest, so at most one step change is pending
    /// at a time.
    /// </summary>
    bool transitionInProgress = false;

    string tutorialSelected = "";
    List<Tutorial> tutorials;
    public Tutorial tutorial;
    /// <summary>
    /// Current step in tutorials; SetIndex copies it into the data field of the selected sequence.
    /// </summary>
    public int index;

    char[] characters;
    int characterIndex;
    Coroutine typewriterCr;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        arrowCtrlToSlot.shouldShow = false; // Don't show arrows on every start
    }


    void Update()
    {

    }

    #region Setters and Getters
    /// <summary>
    /// Refetches the reference whenever GameCtrl.instance.data is a different object, so writes go
    /// to the current data.
    /// </summary>
    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }
    /// <summary>
    /// Must run before tutorialData or data is read; InitTutorials calls it first.
    /// </summary>
    void Init()
    {
        if (tutorialData == null)
        {
            tutorialData = TutorialData.instance;
        }

        SetData();
    }

    void EnableScrollRects(bool value)
    {
        for (int i = 0; i < scrollRects.Count; i++)
        {
            scrollRects[i].enabled = value;
        }
    }

    /// <summary>
    /// A name outside the four known sequences saves nothing.
    /// </summary>
    void SetIndex()
    {
        if (tutorialSelected == "allTutorials")
        {
            data.tutorialIndexes.indexAllTutorials = index;
        }
        else if (tutorialSelected == "increaseCapacityTutorial")
        {
            data.tutorialIndexes.indexIncreaseCapacityTutorial = index;
        }
        else if (tutorialSelected == "buildFirstProductionTutorial")
        {
            data.tutorialIndexes.indexBuildFirstProductionTutorial = index;
        }
        else if (tutorialSelected == "buildFirstIndustryTutorial")
        {
            data.tutorialIndexes.indexBuildFirstIndustryTutorial = index;
        }
    }

    /// <summary>
    /// Starting at -1 makes the coroutine's first increment type character 0. The previous chain is
    /// stopped first, so two chains never append to the same text.
    /// </summary>
    void Typewriter()
    {
        characterIndex = -1;
        bubbleText.text = "";
        if (typewriterCr != null)
        {
            StopCoroutine(typewriterCr);
        }

        typewriterCr = StartCoroutine(TypewriterCoroutine());
    }

    /// <summary>
    /// Each run waits 0.01 s of real time, so typing continues even when timeScale is 0. It appends
    /// one character, starts a new run and stores that handle for Typewriter to stop. Example: "Hi"
    /// takes three runs: 'H', then 'i', then the handle is cleared.
    /// </summary>
    IEnumerator TypewriterCoroutine()
    {
        yield return new WaitForSecondsRealtime(0.01f);

        characterIndex += 1;

        if (characterIndex < characters.Length)
        {
            bubbleText.text += characters[characterIndex];
            typewriterCr = StartCoroutine(TypewriterCoroutine());

        }
        else
        {
            typewriterCr = null;
        }
    }



    #endregion



    #region Methods

    /// <summary>
    /// Saves the index first, then shows the step if it exists and hides the tutorial otherwise.
    /// Highlighting starts in end-of-frame coroutines, so it happens after this call returns.
    /// Clearing transitionInProgress last lets BGClicked accept the next click.
    /// </summary>
    void ShowQuest(int i)
    {
        index = i;
        SetIndex();

        if (index <= tutorials.Count - 1)
        {
            ShowTutorial();
            tutorial = tutorials[index];
            characters = tutorial.description.ToCharArray();
            Typewriter();

            if (tutorial.type == Tutorial.TutorialType.Simple)
            {
                HideButtonToClick();
                StartCoroutine(ShowBGToClickCoroutine());
            }
            else if (tutorial.type == Tutorial.TutorialType.Button)
            {
                StartCoroutine(ShowButtonToClickCoroutine());
            }
            else if (tutorial.type == Tutorial.TutorialType.Drag)
            {
                StartCoroutine(ShowButtonToClickCoroutine());
            }

            if (GameCtrl.instance.data.stars > -10) // In dev mode, don't record to ServerCtrl
            {
                // The event name holds a sequence code and the step; step 3 of
                // buildFirstProductionTutorial gives "Tutorial_2_3". An unknown sequence keeps
                // "Tutorial".
                string tutorialName = "Tutorial";
                if (tutorialSelected == "allTutorials") { tutorialName = "0"; }
                if (tutorialSelected == "increaseCapacityTutorial") { tutorialName = "1"; }
                if (tutorialSelected == "buildFirstProductionTutorial") { tutorialName = "2"; }
                if (tutorialSelected == "buildFirstIndustryTutorial") { tutorialName = "3"; }

                // Only step 0 of allTutorials is left out.
                if (tutorialName != "0" || index != 0) // Because it's sent twice
                {
                    GameCtrl.instance.serverCtrl.RecordOnServer("Tutorial_" + tutorialName + "_" + index);
                    AnalyticsEvent.TutorialStep(index, tutorialSelected);
                }
            }

            DoChangesForTutorial();
        }
        else
        {
            HideTutorial();
        }

        transitionInProgress = false;
    }
    public void InitTutorials(string name)
    {
        tutorialSelected = name;
        Init();

        // Each branch sets tutorials and index, and returns without showing anything when the
        // sequence is already done or cannot start yet.
        if (tutorialSelected == "allTutorials")
        {
            tutorials = tutorialData.allTutorials;
            index = data.tutorialIndexes.indexAllTutorials;
            if (index >= tutorials.Count) { return; }
        }
        else if (tutorialSelected == "increaseCapacityTutorial")
        {
            tutorials = tutorialData.increaseCapacityTutorial;
            // A goodsCapacity above 20 marks the sequence done; otherwise it always restarts at
            // step 0 and ignores the saved index.
            if (data.goodsCapacity > 20)
            {
                data.tutorialIndexes.indexIncreaseCapacityTutorial = tutorials.Count;
                index = data.tutorialIndexes.indexIncreaseCapacityTutorial;
            }
            else
            {
                index = 0;
            }
            if (index >= tutorials.Count) { return; }
        }
        else if (tutorialSelected == "buildFirstProductionTutorial")
        {
            tutorials = tutorialData.buildFirstProductionTutorial;

            // Production building 1 at level 1, or with time left, marks the sequence done.
            if (data.buildingsProduction[1].level == 1 || data.buildingsProduction[1].timeLeft > 0)
            {
                data.tutorialIndexes.indexBuildFirstProductionTutorial = tutorials.Count;
            }

            index = data.tutorialIndexes.indexBuildFirstProductionTutorial;
            if (index >= tutorials.Count) { return; }

            // The sequence also needs production building 0 revealed and at least one Blueprint in
            // storage; the saved index stays for a later try.
            if (data.buildingsProduction[0].revealed == false) { return; }
            if (data.storage[data.GetGoodIdByName(Settings.Goods.Blueprint.ToString())].count == 0) { return; }
            index = data.tutorialIndexes.indexBuildFirstProductionTutorial;
        }
        else if (tutorialSelected == "buildFirstIndustryTutorial")
        {
            tutorials = tutorialData.buildFirstIndustryTutorial;
            // The saved index is reset to 0 on every call, so this sequence restarts from the
            // beginning unless industry building 0 or 1 is at level 1 or has time left.
            data.tutorialIndexes.indexBuildFirstIndustryTutorial = 0;
            if (data.buildingsIndustry[0].level == 1 || data.buildingsIndustry[0].timeLeft > 0 || data.buildingsIndustry[1].level == 1 || data.buildingsIndustry[1].timeLeft > 0)
            {
                data.tutorialIndexes.indexBuildFirstIndustryTutorial = tutorials.Count;
            }

            index = data.tutorialIndexes.indexBuildFirstIndustryTutorial;
            if (index >= tutorials.Count) { return; }
            index = data.tutorialIndexes.indexBuildFirstIndustryTutorial;
        }

        ShowQuest();
    }
    void ShowQuest()
    {
        ShowQuest(index);
    }

    #region HIDE and SHOW explanation with arrows
    void HideButtonToClick()
    {
        holeResizer.Hide();
        blackMasker.Hide();
        arrowCtrl.Hide();
        arrowCtrlToSlot.Hide();
        bg.SetActive(false);
    }

    IEnumerator ShowBGToClickCoroutine()
    {
        yield return new WaitForEndOfFrame();
        bg.SetActive(true);
    }
    /// <summary>
    /// Moves the assistant below the hole. For "missing_goods", or a hole above y = 0, the gap is
    /// the assistant's own height plus 200; otherwise the assistant goes 450 below. Example: a hole
    /// at y 300 and an assistant height of 250 give y -150, while a hole at -100 gives -550.
    /// </summary>
    void ShowButtonToClick()
    {
        holeResizer.UpdateToGameObject(tutorial.button);
        blackMasker.UpdateToGameObject(tutorial.button);

        if (tutorial.helper == "missing_goods")
        {
            assistant.transform.DOMoveY(holeResizer.hole.transform.position.y - assistant.GetComponent<RectTransform>().sizeDelta.y - 200, moveDuration);
        }
        else if (holeResizer.hole.transform.position.y > 0)
        {
            assistant.transform.DOMoveY(holeResizer.hole.transform.position.y - assistant.GetComponent<RectTransform>().sizeDelta.y - 200, moveDuration);
        }
        else
        {
            assistant.transform.DOMoveY(holeResizer.hole.transform.position.y - 450, moveDuration);
        }

        holeResizer.Show();
        blackMasker.Show();
        bg.SetActive(false);

        ShowFirstArrow();
    }
    IEnumerator ShowButtonToClickCoroutine()
    {
        yield return new WaitForEndOfFrame();
        ShowButtonToClick();
    }

    /// <summary>
    /// The flags are set before ChangeTarget so both arrows pick up the switch. For "dragResource",
    /// any pending delayed animation is stopped before a new one starts, so only one is queued.
    /// </summary>
    public void ShowFirstArrow()
    {
        arrowCtrl.shouldShow = true;
        arrowCtrlToSlot.shouldShow = false;
        arrowCtrl.ChangeTarget();
        arrowCtrlToSlot.ChangeTarget();

        holeResizer.UpdateToGameObject(tutorial.button);
        blackMasker.UpdateToGameObject(tutorial.button);

        animationGoodToSlotCtrl.StopAnimation();
        if (tutorial.helper == "dragResource")
        {
            if (animateGoodCr != null)
            {
                StopCoroutine(animateGoodCr);
                animateGoodCr = null;
            }
            animateGoodCr = StartCoroutine(AnimateGoodCoroutine());
        }
    }
    /// <summary>
    /// Switches focus to the slot arrow and moves the mask onto its target, stopping both the
    /// pending and the running good animation.
    /// </summary>
    public void ShowSecondArrow()
    {
        arrowCtrl.shouldShow = false;
        arrowCtrlToSlot.shouldShow = true;
        arrowCtrl.ChangeTarget();
        arrowCtrlToSlot.ChangeTarget();

        blackMasker.UpdateToSlot(arrowCtrlToSlot.targetTransform.gameObject);
        if (animateGoodCr != null)
        {
            StopCoroutine(animateGoodCr);
            animateGoodCr = null;
        }
        animationGoodToSlotCtrl.StopAnimation();
    }
    #endregion HIDE and SHOW explanation with arrows


    public bool EndOfTutorial()
    {
        if (index >= tutorials.Count) { return true; }
        return false;
    }

    /// <summary>
    /// Returns false until an Init has fetched data. It also reads tutorialData, which Init sets
    /// together with data.
    /// </summary>
    public bool EndOfAllTutorials()
    {
        if (data == null) { return false; }
        SetData();
        if (data.tutorialIndexes.indexAllTutorials >= tutorialData.allTutorials.Count) { return true; }
        return false;
    }

    /// <summary>
    /// Only shifts the in-memory index; the next NextQuest adds one more and saves it. Example:
    /// with index 2, SkipTutorialIndex(1) followed by a click shows step 4.
    /// </summary>
    public void SkipTutorialIndex(int val)
    {
        index += val;
    }
    #region BG Click
    /// <summary>
    /// Ignored while the object is inactive, while a change is pending, or past the last step.
    /// Simple, Button and Drag steps all advance the same way; any other type clears the flag and
    /// stays on the step.
    /// </summary>
    public void BGClicked()
    {
        if (gameObject.activeInHierarchy == false) { return; }
        if (transitionInProgress) { return; }
        if (EndOfTutorial()) { return; }

        transitionInProgress = true;
        if (tutorial.type == Tutorial.TutorialType.Simple)
        {
            StartCoroutine(NextQuestCoroutine());
        }
        else if (tutorial.type == Tutorial.TutorialType.Button)
        {
            StartCoroutine(NextQuestCoroutine());
        }
        else if (tutorial.type == Tutorial.TutorialType.Drag)
        {
            StartCoroutine(NextQuestCoroutine());
        }
        else
        {
            transitionInProgress = false;
        }
    }
    IEnumerator NextQuestCoroutine()
    {
        yield return new WaitForEndOfFrame();
        NextQuest();
    }
    void NextQuest()
    {
        index++;
        SetIndex();
        ShowQuest(index);
    }
    #endregion BG Click

    /// <summary>
    /// Only allTutorials and increaseCapacityTutorial steps change data. homeInitiative1 and
    /// homeInitiative2 each replace a residency's needs with a single need and set one storage
    /// count, and missing_goods sets production building 0 to level 1 and reveals it.
    /// </summary>
    void DoChangesForTutorial()
    {
        if (tutorialSelected == "allTutorials")
        {
            if (tutorial.helper == "homeInitiative1")
            {
                data.buildingsResidency[0].needs = new Needs();
                data.buildingsResidency[0].needs.AddNeed(Settings.Goods.Produce, 1, 10, 100);
                data.storage[1].count = 1;
            }
            if (tutorial.helper == "homeInitiative2")
            {
                data.buildingsResidency[1].needs = new Needs();
                data.buildingsResidency[1].needs.AddNeed(Settings.Goods.Metal, 1, 10, 100);
                data.storage[0].count = 0;
            }

            // Every allTutorials step stops the good animation; only "dragResource" restarts it.
            animationGoodToSlotCtrl.StopAnimation();
            if (tutorial.helper == "dragResource")
            {
                if (animateGoodCr != null)
                {
                    StopCoroutine(animateGoodCr);
                    animateGoodCr = null;
                }
                animateGoodCr = StartCoroutine(AnimateGoodCoroutine());
            }
            if (tutorial.helper == "missing_goods")
            {
                data.buildingsProduction[0].level = 1;
                data.buildingsProduction[0].revealed = true;
            }
        }
        else if (tutorialSelected == "increaseCapacityTutorial")
        {
            // Storage slots 70 to 72 are raised to 1 only when empty; existing counts are kept.
            if (tutorial.helper == "increaseCapacity")
            {
                if (data.storage[70].count == 0)
                {
                    data.storage[70].count = 1;
                }
                if (data.storage[71].count == 0)
                {
                    data.storage[71].count = 1;
                }
                if (data.storage[72].count == 0)
                {
                    data.storage[72].count = 1;
                }
            }
            if (tutorial.helper == "hidePanelStorage")
            {
                GameCtrl.instance.panelStorageCtrl.Hide();
            }
        }
    }
    Coroutine animateGoodCr;

    /// <summary>
    /// Waits one second of scaled time, unlike the typewriter's real-time delay.
    /// </summary>
    IEnumerator AnimateGoodCoroutine()
    {
        yield return new WaitForSeconds(1);
        animationGoodToSlotCtrl.StartAnimation();
    }

    void HideTutorial()
    {
        gameObject.SetActive(false);
        EnableScrollRects(true);
        GameCtrl.instance.tutorialInProgress = false;
    }

    /// <summary>
    /// GameCtrl.instance.tutorialInProgress follows whether the panel is active; HideTutorial
    /// undoes all three steps.
    /// </summary>
    void ShowTutorial()
    {
        gameObject.SetActive(true);
        EnableScrollRects(false);
        GameCtrl.instance.tutorialInProgress = true;
    }
    #endregion Methods
}
