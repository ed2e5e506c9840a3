/*
 * Runs a storage window that holds four sub-panels: the storage display, increase storage, sell
 * resources and new sale. Each Show method activates the window and sets GameCtrl's
 * storage-visible flag. It then closes and deactivates the other three sub-panels, and activates
 * and populates the chosen one. Finally it logs a "Storage" screen visit with a Page value naming
 * the page. Show opens the display page. Hide deactivates the window and every sub-panel and
 * clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Analytics;

public class PanelStorageCtrl : MonoBehaviour
{
    public static PanelStorageCtrl instance;

    public StorageDisplayCtrl storageDisplayCtrl;
    public IncreaseStoragePanelCtrl increaseStoragePanelCtrl;
    public SellResourcesPanelCtrl sellResourcesPanelCtrl;
    public NewSalePanelCtrl newSalePanelCtrl;

    public Ease popInEase = Ease.OutBack;
    public Ease popOutEase = Ease.InBack;
    public float popTime = 0.2f;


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
        
    }

    /// <summary>
    /// Entry point that always opens on the main display page.
    /// </summary>
    public void Show()
    {
        ShowStorageDisplay();
    }

    IEnumerator PopIn()
    {
        transform.localScale = new Vector3(1, 1, 1);
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(0, 0, 1);
        transform.DOScale(1, popTime).SetEase(popInEase);
    }

    private void PopOut()
    {
        transform.localScale = new Vector3(1, 1, 1);
        transform.DOScale(0, popTime).SetEase(popInEase);
    }

    /// <summary>
    /// The window is turned off first. Only storageDisplayCtrl gets Close before it is deactivated;
    /// the other sub-panels are only deactivated.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        GameCtrl.instance.panelStorageVisible = false;
        
        storageDisplayCtrl.Close();
        storageDisplayCtrl.gameObject.SetActive(false);

        increaseStoragePanelCtrl.gameObject.SetActive(false);

        sellResourcesPanelCtrl.gameObject.SetActive(false);

        newSalePanelCtrl.gameObject.SetActive(false);
    }

    /// <summary>
    /// The chosen sub-panel is activated before its Populate runs, so Populate works on an active
    /// object. Unity, for example, only starts coroutines on active objects.
    /// </summary>
    public void ShowStorageDisplay()
    {
        gameObject.SetActive(true);
        GameCtrl.instance.panelStorageVisible = true;

        storageDisplayCtrl.gameObject.SetActive(true);
        storageDisplayCtrl.Populate();

        // Each hidden sub-panel gets Close while it is still active, and is deactivated right
        // after.
        increaseStoragePanelCtrl.Close();
        increaseStoragePanelCtrl.gameObject.SetActive(false);

        sellResourcesPanelCtrl.Close();
        sellResourcesPanelCtrl.gameObject.SetActive(false);

        newSalePanelCtrl.Close();
        newSalePanelCtrl.gameObject.SetActive(false);
        // Sends Page "Main". The other pages send "Increase", "Sell" and "NewSale".
        AnalyticsEvent.ScreenVisit("Storage", new System.Collections.Generic.Dictionary<string, object> {{ "Page", "Main" } });
    }

    /// <summary>
    /// Follows the same sequence with the increase-storage panel as the chosen one. It also
    /// switches pages when the window is already open.
    /// </summary>
    public void ShowIncreaseStoragePanel()
    {
        gameObject.SetActive(true);
        GameCtrl.instance.panelStorageVisible = true;

        storageDisplayCtrl.Close();
        storageDisplayCtrl.gameObject.SetActive(false);

        increaseStoragePanelCtrl.gameObject.SetActive(true);
        increaseStoragePanelCtrl.Populate();

        sellResourcesPanelCtrl.Close();
        sellResourcesPanelCtrl.gameObject.SetActive(false);

        newSalePanelCtrl.Close();
        newSalePanelCtrl.gameObject.SetActive(false);
        AnalyticsEvent.ScreenVisit("Storage", new System.Collections.Generic.Dictionary<string, object> { { "Page", "Increase" } });
    }

    public void ShowSellResourcesPanel()
    {
        gameObject.SetActive(true);
        GameCtrl.instance.panelStorageVisible = true;

        storageDisplayCtrl.Close();
        storageDisplayCtrl.gameObject.SetActive(false);

        increaseStoragePanelCtrl.Close();
        increaseStoragePanelCtrl.gameObject.SetActive(false);

        sellResourcesPanelCtrl.gameObject.SetActive(true);
        sellResourcesPanelCtrl.Populate();

        newSalePanelCtrl.Close();
        newSalePanelCtrl.gameObject.SetActive(false);
        AnalyticsEvent.ScreenVisit("Storage", new System.Collections.Generic.Dictionary<string, object> { { "Page", "Sell" } });
    }

    /// <summary>
    /// id is passed unchanged to newSalePanelCtrl.Populate, and this method does no checks on it.
    /// </summary>
    public void ShowNewSalePanel(int id)
    {
        gameObject.SetActive(true);
        GameCtrl.instance.panelStorageVisible = true;

        storageDisplayCtrl.Close();
        storageDisplayCtrl.gameObject.SetActive(false);

        increaseStoragePanelCtrl.Close();
        increaseStoragePanelCtrl.gameObject.SetActive(false);

        sellResourcesPanelCtrl.Close();
        sellResourcesPanelCtrl.gameObject.SetActive(false);

        newSalePanelCtrl.gameObject.SetActive(true);
        newSalePanelCtrl.Populate(id);
        AnalyticsEvent.ScreenVisit("Storage", new System.Collections.Generic.Dictionary<string, object> { { "Page", "NewSale" } });
    }
    
}
