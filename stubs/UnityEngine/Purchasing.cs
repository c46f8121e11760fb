// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing) over an app store, a billing service:
// only the members Purchaser calls. The store answers unpaid: every purchase is declined unless a test's own call sets paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
  public enum ProductType { Consumable }

  public enum InitializationFailureReason { PurchasingUnavailable }

  public enum PurchaseProcessingResult { Complete }

  public enum PurchaseFailureReason { PaymentDeclined }

  public class ProductDefinition
  {
    public string id;
    public string storeSpecificId;
  }

  public class Product
  {
    public ProductDefinition definition;
    public bool availableToPurchase;
  }

  public class ProductCollection
  {
    internal readonly List<Product> all = new List<Product>();

    public Product WithID(string id) => all.Find(product => product.definition.id == id);
  }

  public class PurchaseEventArgs
  {
    public Product purchasedProduct;
  }

  public interface IStoreListener
  {
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
  }

  public interface IStoreController
  {
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
  }

  public interface IStoreExtension { }

  public interface IExtensionProvider
  {
    T GetExtension<T>() where T : IStoreExtension;
  }

  public interface IAppleExtensions : IStoreExtension
  {
    void RestoreTransactions(Action<bool> callback);
  }

  public class StandardPurchasingModule
  {
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
  }

  public class ConfigurationBuilder
  {
    internal readonly ProductCollection products = new ProductCollection();

    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

    public void AddProduct(string id, ProductType type)
    {
      products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
    }
  }

  public static class UnityPurchasing
  {
    // set only by a test's own call: the store then takes payment
    public static bool paid;

    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
      var store = new Store { listener = listener, products = builder.products };
      listener.OnInitialized(store, store);
    }
  }

  class Store : IStoreController, IExtensionProvider, IAppleExtensions
  {
    public IStoreListener listener;
    public ProductCollection products { get; set; }

    public void InitiatePurchase(Product product)
    {
      if (UnityPurchasing.paid)
        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
      else
        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
    }

    public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

    // nothing to restore
    public void RestoreTransactions(Action<bool> callback) { callback(false); }
  }
}
