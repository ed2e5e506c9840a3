// Stand-in for Unity IAP (UnityEngine.Purchasing): the store the game sells its packs through.
// It initialises with the products added to the builder and answers unpaid: every purchase fails
// with a declined payment, unless a test has called StandInBilling.PayNextPurchase() first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule _module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string _id, ProductType _type)
        {
            if (!ids.Contains(_id)) { ids.Add(_id); }
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string localizedPriceString;
        public string localizedTitle;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string _id)
        {
            return Array.Find(all, p => p.definition.id == _id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController _controller, IExtensionProvider _extensions);
        void OnInitializeFailed(InitializationFailureReason _error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args);
        void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product _product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> _callback);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener _listener, ConfigurationBuilder _builder)
        {
            Debug.Log("[IAP stand-in] Initialize with " + _builder.ids.Count + " products");
            StandInStore store = new StandInStore(_listener, _builder.ids);
            _listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The stand-in's own test hook: the next purchase, and only that one, is paid.
    /// </summary>
    public static class StandInBilling
    {
        internal static bool payNext;

        public static void PayNextPurchase()
        {
            payNext = true;
        }
    }

    class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; }

        public StandInStore(IStoreListener _listener, List<string> _ids)
        {
            listener = _listener;
            products = new ProductCollection {
                all = _ids.ConvertAll(id => new Product {
                    definition = new ProductDefinition { id = id },
                    metadata = new ProductMetadata { localizedPrice = 0m, localizedPriceString = "0.00", localizedTitle = id },
                    availableToPurchase = true
                }).ToArray()
            };
        }

        public void InitiatePurchase(Product _product)
        {
            if (StandInBilling.payNext)
            {
                StandInBilling.payNext = false;
                Debug.Log("[IAP stand-in] purchase paid: " + _product.definition.id);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = _product });
            }
            else
            {
                Debug.Log("[IAP stand-in] purchase declined: " + _product.definition.id);
                listener.OnPurchaseFailed(_product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>()
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> _callback)
        {
            Debug.Log("[IAP stand-in] RestoreTransactions: nothing to restore");
            _callback(true);
        }
    }
}
