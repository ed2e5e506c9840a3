/*
 * Connects the game to Unity IAP: it registers store products as consumables, starts purchases and
 * turns confirmed purchases into in-game rewards. Start calls InitializePurchasing, which adds
 * every storeItems id except diamonds_1 and hands the builder to UnityPurchasing; OnInitialized
 * then keeps the controller and extension provider in static fields and copies the catalogue into
 * products. BuyConsumable records the requested id in kProductIDConsumable and starts the
 * purchase; ProcessPurchase compares the delivered id with that field and, on a match,
 * PurchaseSuccess grants the reward through ApplyPurchase, marks ads removed, and reports to the
 * server and analytics. Failures are shown to the player and recorded on the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// The first instance to wake is kept as the shared instance.
    /// </summary>
    public static Purchaser instance;

    /// <summary>
    /// Static, so the store connection is shared by every instance; both this and the extension
    /// provider must be set before IsInitialized reports true.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Public and mutable: BuyConsumable overwrites it, and ProcessPurchase matches delivered
    /// products against its current value.
    /// </summary>
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Product ids to register with the store, assigned from outside this class.
    /// </summary>
    public List<string> storeItems;
    public List<Product> products = new List<Product>();

    /// <summary>
    /// The game data that rewards are written to, refreshed by SetData.
    /// </summary>
    DataCtrl data;

    void Awake()
    {
        if (instance == null) { instance = this; }
    }

    void Start()
    {
        InitializePurchasing();
    }

    void SetData()
    {
        // Re-reads GameCtrl.instance.data so rewards go to whichever data object is current.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void InitializePurchasing()
    {
        SetData();

        // After a successful initialization, later calls stop here.
        if (IsInitialized()) { return; }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < storeItems.Count; i++)
        {
            // diamonds_1 is not registered, so looking up that id on the store controller finds no
            // product.
            if (storeItems[i] != "diamonds_1")
            {
                builder.AddProduct(storeItems[i], ProductType.Consumable);
            }
        }

        // Initialization completes asynchronously through OnInitialized or OnInitializeFailed;
        // until then IsInitialized stays false.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable(string _kProductIDConsumable)
    {
        // The id is stored before buying because ProcessPurchase grants rewards only for a product
        // whose id equals this field.
        kProductIDConsumable = _kProductIDConsumable;
        BuyProductID(kProductIDConsumable);
    }

    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }

    void GetAllProductsInfo()
    {
        // Appends every product the store returned to products.
        foreach (Product product in m_StoreController.products.all)
        {
            products.Add(product);
        }
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // A purchase starts only for a registered product the store reports as purchasable;
            // otherwise the call does nothing.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
        }
        else
        {
            // When the store is not ready, the call starts initialization instead, and the
            // requested purchase is not made afterwards.
            InitializePurchasing();
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized()) { return; }

        // Restoring runs only on iOS and macOS players; the result passed to the callback is
        // ignored.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result => { });
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // Reached only after a successful initialization, once the controller has been stored.
        GetAllProductsInfo();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Example: after BuyConsumable("diamonds_25"), a delivered diamonds_25 matches here and is
        // rewarded; an id that matches none of the three fields shows an unrecognized-product
        // message.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            PurchaseSuccess(args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {

        }
        else
        {
            MessagePanelCtrl.instance.Show("Purchase Failed!\nUnrecognized product: " + args.purchasedProduct.definition.id, 2f);
        }

        // Every branch returns Complete, telling the store the purchase has been handled,
        // including the unrecognized case.
        return PurchaseProcessingResult.Complete;
    }

    void PurchaseSuccess(PurchaseEventArgs args)
    {
        ApplyPurchase(args.purchasedProduct.definition.id);

        // Any rewarded consumable purchase also marks ads as removed in the data and stops ads.
        data.removed_ads = true;
        AppodealCtrl.instance.StopAds();

        MessagePanelCtrl.instance.Show("Purchase Successful!\n Enjoy!", 2f);

        // The server record is BUY_S_ followed by the product id; OnPurchaseFailed uses BUY_F_.
        GameCtrl.instance.serverCtrl.RecordOnServer("BUY_S_" + args.purchasedProduct.definition.id);

        Analytics.Transaction(args.purchasedProduct.definition.id, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.localizedPriceString);
    }

    /// <summary>
    /// Maps a product id to its reward; an id with no branch grants nothing. Each branch updates
    /// data first, then plays collect animations starting from this object's position.
    /// </summary>
    public void ApplyPurchase(string purchaseId)
    {
        Vector2 position = gameObject.transform.position;

        if (purchaseId == "diamonds_25")
        {
            data.UpdateCrystals(25);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 25 } });
        }
        else if (purchaseId == "diamonds_225")
        {
            data.UpdateCrystals(225);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 225 } });
        }
        else if (purchaseId == "diamonds_550")
        {
            data.UpdateCrystals(550);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 550 } });
        }
        else if (purchaseId == "diamonds_1500")
        {
            data.UpdateCrystals(1500);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 1500 } });
        }
        else if (purchaseId == "diamonds_3500")
        {
            data.UpdateCrystals(3500);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 3500 } });
        }
        else if (purchaseId == "storage_10")
        {
            // Goods 70 to 72 inclusive each gain 10; this bundle adds no crystals and logs no
            // analytics event.
            for (int good = 70; good <= 72; good++) { data.UpdateStorage(good, 10); }
            for (int good = 70; good <= 72; good++) { GameCtrl.instance.ShowGoodCollectedAnimation(good, position); }
        }
        else if (purchaseId == "storage_35")
        {
            // Example: storage_35 adds 35 to each of goods 70, 71 and 72, adds 150 crystals, and
            // logs 150 under Shop.
            for (int good = 70; good <= 72; good++) { data.UpdateStorage(good, 35); }
            data.UpdateCrystals(150);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            for (int good = 70; good <= 72; good++) { GameCtrl.instance.ShowGoodCollectedAnimation(good, position); }
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 150 } });
        }
        else if (purchaseId == "money_25")
        {
            data.UpdateCrystals(120);
            // money_25 grants 25000 money together with 120 crystals.
            data.UpdateMoney(25000);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            GameCtrl.instance.ShowMoneyCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 120 } });
        }
        else if (purchaseId == "money_100")
        {
            data.UpdateCrystals(400);
            data.UpdateMoney(100000);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            GameCtrl.instance.ShowMoneyCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 400 } });
        }
        else if (purchaseId == "business_10")
        {
            // The business bundles use goods 73 to 75 inclusive.
            for (int good = 73; good <= 75; good++) { data.UpdateStorage(good, 10); }
            data.UpdateCrystals(40);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            for (int good = 73; good <= 75; good++) { GameCtrl.instance.ShowGoodCollectedAnimation(good, position); }
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 40 } });
        }
        else if (purchaseId == "business_35")
        {
            for (int good = 73; good <= 75; good++) { data.UpdateStorage(good, 35); }
            data.UpdateCrystals(120);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            for (int good = 73; good <= 75; good++) { GameCtrl.instance.ShowGoodCollectedAnimation(good, position); }
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 120 } });
        }
        else if (purchaseId == "stadium_10")
        {
            // The stadium bundles use goods 76 to 78 inclusive.
            for (int good = 76; good <= 78; good++) { data.UpdateStorage(good, 10); }
            data.UpdateCrystals(40);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            for (int good = 76; good <= 78; good++) { GameCtrl.instance.ShowGoodCollectedAnimation(good, position); }
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 40 } });
        }
        else if (purchaseId == "stadium_35")
        {
            for (int good = 76; good <= 78; good++) { data.UpdateStorage(good, 35); }
            data.UpdateCrystals(120);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            for (int good = 76; good <= 78; good++) { GameCtrl.instance.ShowGoodCollectedAnimation(good, position); }
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 120 } });
        }
        else if (purchaseId == "passports_100")
        {
            data.UpdateCrystals(60);
            data.UpdatePassports(200);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            GameCtrl.instance.ShowPassportsCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 60 } });
        }
        else if (purchaseId == "passports_450")
        {
            data.UpdateCrystals(350);
            data.UpdatePassports(900);
            GameCtrl.instance.ShowCrystalCollectedAnimation(position);
            GameCtrl.instance.ShowPassportsCollectedAnimation(position);
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object> { { "Shop", 350 } });
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Shows the product's localized title and the failure reason, then records the failure on
        // the server as BUY_F_ followed by the product id.
        MessagePanelCtrl.instance.Show("Purchase Failed:\n" + product.metadata.localizedTitle + "\nReason: " + failureReason.ToString(), 2f);

        GameCtrl.instance.serverCtrl.RecordOnServer("BUY_F_" + product.definition.id);
    }
}
