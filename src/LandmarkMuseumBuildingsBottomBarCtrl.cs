/*
 * Bottom bar for the museum landmark. Init stores the goods list and shows the bar. BuildClicked
 * checks those goods with GameCtrl, then hides the bar and hands the build to LandmarkMuseumCtrl;
 * a shortfall only writes a debug log.
 */
using UnityEngine;

public class LandmarkMuseumBuildingsBottomBarCtrl : MonoBehaviour
{


    public GameObject btn_build;
    public LandmarkMuseumCtrl landmarkCtrl;
    Needs allNeeds;
    DataCtrl data;
    int id;
    void Start()
    {
    }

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
    }

    public void BuildClicked()
    {
        // Relies on Init having supplied allNeeds first.
        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            gameObject.SetActive(false);
            landmarkCtrl.BuildClicked();
        }
        else
        {
            Debug.Log("NOT ENOUGH GOODS");
        }
    }

    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(Needs _allNeeds, int id)
    {
        allNeeds = _allNeeds;
        SetData();

        Show();
    }

    public void CrystalClicked()
    {
    }

    public void PopulateBeforeBuilt()
    {
        Show();
        btn_build.SetActive(true);
    }
}
