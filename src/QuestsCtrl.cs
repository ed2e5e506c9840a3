/*
 * Builds the quest board: Show activates it, and Populate maps each QuestItem row under
 * itemsContainer to the slot with the same index in data.quests and in the quests list. Each
 * visible row is initialised with its slot's current quest. Rows whose slot has no current quest
 * are hidden, and any hidden row brings up the how-to-play button. Completing a quest advances
 * that slot's index and rebuilds the board.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestsCtrl : MonoBehaviour
{
    public static QuestsCtrl instance;
    public List<QuestsList> quests;
    public GameObject itemsContainer;
    public GameObject btnHowToPlay;

    private bool showHowToPlayButton;
    private List<QuestItem> items;
    private DataCtrl data;

    void Awake() {
        // The first instance registered keeps the static reference; later ones do not replace it.
        if(instance == null) {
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
        
    }

    public void Show() {
        gameObject.SetActive(true);
        Populate();
    }

    public void Populate() {
        Init();

        // Refreshed before the loop reads the slot indices.
        data.SetQuestsAvailability();

        // Initiate items in quest board
        showHowToPlayButton = false;
        int currentIndex = -1;
        for(int i = 0; i < items.Count; i++) {
            currentIndex = data.quests[i].index;

            // A slot shows only if its index lies inside its list: with 5 quests, indices 0 to 4
            // show, while -1 or 5 hide the row.
            if(currentIndex < quests[i].quests.Count && currentIndex > -1) {
                items[i].gameObject.SetActive(true);
                items[i].Init(quests[i], currentIndex, i);
                items[i].Populate();
            } else {
                items[i].gameObject.SetActive(false);
                showHowToPlayButton = true;
            }
        }

        if(showHowToPlayButton) {
            btnHowToPlay.SetActive(true);
        } else {
            btnHowToPlay.SetActive(false);
        }

        DoUpdate();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    void SetData() {
        if(data == null || data != GameCtrl.instance.data)
            data = GameCtrl.instance.data;
    }

    public void Init() {
        SetData();

        // Rows are collected once; later calls only refresh data.
        if(items != null) return;
        items = new List<QuestItem>();
        // Starts at child 1, so the container's first child is not a row and row i is child i + 1.
        for(int i = 1; i < itemsContainer.transform.childCount; i++) {
            items.Add(itemsContainer.transform.GetChild(i).GetComponent<QuestItem>());
        }
    }

    public void DoUpdate() {
        if(!gameObject.activeInHierarchy) {
            return;
        }
    }

    public void GoToClicked() {
    }

    public void CompleteClicked(int i) {
        data.quests[i].index++;
        Populate();
    }

    public void HowToPlayClicked() {
        HowToPlayPanelCtrl.instance.Show();
    }
}
