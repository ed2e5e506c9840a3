/*
 * Left menu of section buttons. A click stores the section in GameCtrl.selectedLeft, and
 * DealClickedButton then shows either the production top bar or the middle area and marks the
 * matching button. Start fills the buttons list from buttonsGO's children, so button indices
 * follow hierarchy order and UpdateCheckMark does nothing before then. The ShowSpecific methods
 * let other code open a section at a given page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LeftBarCtrl : MonoBehaviour
{
    public MiddleAreaCtrl middleAreaCtrl;
    public TopBarCtrl topBarCtrl;
    public GameObject buttonsGO;
    public GameObject selectedTriangle;

    public GameObject btn_production;
    public GameObject btn_residency;
    public GameObject btn_industry;
    public GameObject btn_services;
    public GameObject btn_landmarks;
    public GameObject btn_quests;

    List<GameObject> buttons;

    /// <summary>
    /// Size of each button image; the selected button's image is drawn 20 taller.
    /// </summary>
    float imgWidth = 180f;
    float imgHeight = 140f;

    // Start is called before the first frame update
    void Start()
    {
        InitButtons();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseOver()
    {
        Debug.Log("rolled");
    }

    /// <summary>
    /// Every click opens page 0 of the section given by id.
    /// </summary>
    public void ItemClicked (int id)
    {
        GameCtrl.instance.selectedLeft = id;
        
        if (!GameCtrl.instance.tutorialInProgress)
        {
            AppodealCtrl.instance.ShowBanner ();
        }

        // While the tutorial points at the industry button, the industry list is scrolled back
        // before the section opens.
        if (GameCtrl.instance.tutorialCtrl.tutorial.helper == "industry_button")
        {
            GameCtrl.instance.industryBuildingsPanel.ResetScroll ();
        }

        DealClickedButton (0);

        // Any section click removes the intro panel if it is still present.
        if (GameCtrl.instance.introPanel != null)
        {
            Destroy (GameCtrl.instance.introPanel);
        }
    }

    public void ShowSpecificProductionPage (int id)
    {
        GameCtrl.instance.selectedLeft = 0;
        DealClickedButton (id);
    }

    public void ShowSpecificResidencyPage (int id)
    {
        GameCtrl.instance.selectedLeft = 2;
        DealClickedButton (id);
    }

    public void ShowSpecificIndustryPage (int id)
    {
        GameCtrl.instance.selectedLeft = 1;
        DealClickedButton (id);
    }

    public void ShowSpecificServicesPage (int id)
    {
        GameCtrl.instance.selectedLeft = 3;
        DealClickedButton (id);
    }

    public void ShowSpecificLandmarksPage (int id)
    {
        // Landmarks take two steps: DealClickedButton opens the landmarks page at 0, then
        // PopulateSpecificLandmarks shows page id.
        GameCtrl.instance.selectedLeft = 4;
        DealClickedButton (id);
        middleAreaCtrl.PopulateSpecificLandmarks (id);
    }
    
    void DealClickedButton (int id)
    {
        // Only the production section uses id, as the top bar page; the other sections hide the
        // top bar. Section and button order differ: section 1 marks button 2 and section 2 marks
        // button 1. Values outside 0..5 change nothing.
        if (GameCtrl.instance.selectedLeft == 0)
        {
            topBarCtrl.Populate (id);
            ShowSelected (0);
        }
        else if (GameCtrl.instance.selectedLeft == 1)
        {
            topBarCtrl.Hide ();
            middleAreaCtrl.Populate ();
            ShowSelected (2);
        }
        else if (GameCtrl.instance.selectedLeft == 2)
        {
            topBarCtrl.Hide ();
            middleAreaCtrl.Populate ();
            ShowSelected (1);
        }
        else if (GameCtrl.instance.selectedLeft == 3)
        {
            topBarCtrl.Hide ();
            middleAreaCtrl.Populate ();
            ShowSelected (3);
        }
        else if (GameCtrl.instance.selectedLeft == 4)
        {
            topBarCtrl.Hide ();
            middleAreaCtrl.Populate ();
            ShowSelected (4);
        }
        else if (GameCtrl.instance.selectedLeft == 5)
        {
            topBarCtrl.Hide ();
            middleAreaCtrl.Populate ();
            ShowSelected (5);
        }
    }

    void InitButtons ()
    {
        // Runs once; later calls keep the first list.
        if (buttons != null)
        {
            return;
        }

        buttons = new List<GameObject> ();

        foreach (Transform child in buttonsGO.transform) 
        {
            buttons.Add (child.gameObject);
        }
    }

    public void UpdateCheckMark (int i, bool val)
    {
        if (buttons == null)
        {
            return;
        }
        
        // Each button needs a child named checkmark, and i indexes buttons in hierarchy order.
        buttons [i].transform.Find ("checkmark").transform.gameObject.SetActive (val);
    }
    
    void ShowSelected (int i)
    {
        // Moves the marker horizontally under button i while keeping its height, then parents it
        // to that button.
        selectedTriangle.transform.position = new Vector2 (buttons [i].transform.position.x, selectedTriangle.transform.position.y);

        selectedTriangle.transform.SetParent (buttons [i].transform);
        selectedTriangle.SetActive (true);

        for (int j = 0; j < buttons.Count; j++)
        {
            TMP_Text buttonText = buttons [j].transform.Find ("text").gameObject.GetComponent <TMP_Text> ();
            // Unselected buttons get the normal colour and 180 by 140 images; the selected one
            // gets the highlight colour and 180 by 160.
            if (i != j)
            {
                buttonText.color = GF.HexToColor (MenuTextColor.color_normal);
                buttons [j].transform.Find ("image").gameObject.GetComponent <RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, imgWidth);
                buttons [j].transform.Find ("image").gameObject.GetComponent <RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, imgHeight);
            }
            else 
            {
                buttonText.color = GF.HexToColor (MenuTextColor.color_highlighted);
                buttons [j].transform.Find ("image").gameObject.GetComponent <RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, imgWidth);
                buttons [j].transform.Find ("image").gameObject.GetComponent <RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, imgHeight + 20);
            }
        }
    }
}
