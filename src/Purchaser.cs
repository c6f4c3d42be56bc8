using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Receives Unity IAP callbacks: OnInitialized, OnInitializeFailed, ProcessPurchase and
/// OnPurchaseFailed.
/// </summary>
public class Purchaser: MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Reassigned on every Awake, while the static store references below are kept across
    /// instances.
    /// </summary>
    public static Purchaser instance;
    /// <summary>
    /// Static, so a new Purchaser's Start skips initialising again once the store is connected.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Ids must match the store listings. The character ids must also match the cases in
    /// CharacterList.UnlockCharacter.
    /// </summary>
    public static string PRODUCT_50COIN = "com.belriro.survivorrush.50coin";
    public static string PRODUCT_150COIN = "com.belriro.survivorrush.150coin";
    public static string PRODUCT_300COIN = "com.belriro.survivorrush.300coin";
    public static string PRODUCT_MERC = "com.belriro.survivorrush.merc";
    public static string PRODUCT_COMMANDO = "com.belriro.survivorrush.commando";
    public static string PRODUCT_SURVIVOR = "com.belriro.survivorrush.survivor";
    public static string PRODUCT_BIKER = "com.belriro.survivorrush.biker";
    public static string PRODUCT_GRUNT = "com.belriro.survivorrush.grunt";
    public static string PRODUCT_SCOUT = "com.belriro.survivorrush.scout";
    public static string PRODUCT_HUNTER = "com.belriro.survivorrush.hunter";


    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(PRODUCT_50COIN, ProductType.Consumable);
        // Coin packs are Consumable and can be bought repeatedly. Characters are NonConsumable, so
        // they can be restored.
        builder.AddProduct(PRODUCT_150COIN, ProductType.Consumable);
        builder.AddProduct(PRODUCT_300COIN, ProductType.Consumable);
        builder.AddProduct(PRODUCT_MERC, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_COMMANDO, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_SURVIVOR, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_BIKER, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_GRUNT, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_SCOUT, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_HUNTER, ProductType.NonConsumable);
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are set together in OnInitialized; until then, every purchase and restore
    /// only logs and returns.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void Buy50Coin()
    {
        BuyProductID(PRODUCT_50COIN);
    }
    public void Buy150Coin()
    {
        BuyProductID(PRODUCT_150COIN);
    }
    public void Buy300Coin()
    {
        BuyProductID(PRODUCT_300COIN);
    }
    public void BuyMerc()
    {
        BuyProductID(PRODUCT_MERC);
    }
    public void BuyCommando()
    {
        BuyProductID(PRODUCT_COMMANDO);
    }
    public void BuySurvivor()
    {
        BuyProductID(PRODUCT_SURVIVOR);
    }
    public void BuyBiker()
    {
        BuyProductID(PRODUCT_BIKER);
    }
    public void BuyGrunt()
    {
        BuyProductID(PRODUCT_GRUNT);
    }
    public void BuyScout()
    {
        BuyProductID(PRODUCT_SCOUT);
    }
    public void BuyHunter()
    {
        BuyProductID(PRODUCT_HUNTER);
    }
    /// <summary>
    /// Failures are only logged, and the player gets no on-screen feedback. A successful start
    /// results in ProcessPurchase or OnPurchaseFailed later.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    /// <summary>
    /// Restored non-consumables arrive through ProcessPurchase, so UnlockCharacter runs again for
    /// each one. Restoring is only attempted on iOS and macOS players.
    /// </summary>
    public void RestorePurchases()
    {
        Debug.Log("\n\nRestore Purchases Called\n\n");
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // Called when Unity IAP is ready to make purchases.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Until this runs, IsInitialized is false and purchases are refused.
        Debug.Log("OnInitialized: PASS");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    // Called when Unity IAP encounters an unrecoverable initialization error.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The store references stay null after this, so later buy and restore calls only log.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    // Returns Unity's Purchase processing result for successful or failed purchases.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison: ids must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MERC, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The product id is passed through unchanged, and CharacterList maps it to a character
            // name.
            CharacterList.instance.UnlockCharacter(PRODUCT_MERC);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COMMANDO, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CharacterList.instance.UnlockCharacter(PRODUCT_COMMANDO);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SURVIVOR, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CharacterList.instance.UnlockCharacter(PRODUCT_SURVIVOR);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_BIKER, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CharacterList.instance.UnlockCharacter(PRODUCT_BIKER);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GRUNT, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CharacterList.instance.UnlockCharacter(PRODUCT_GRUNT);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SCOUT, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CharacterList.instance.UnlockCharacter(PRODUCT_SCOUT);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_HUNTER, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CharacterList.instance.UnlockCharacter(PRODUCT_HUNTER);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_50COIN, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // These coin amounts exist only here and have to agree with what each store product is
            // sold as.
            BuyCoins.AddCoins(50);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_150COIN, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            BuyCoins.AddCoins(150);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_300COIN, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            BuyCoins.AddCoins(300);
        }
        else
        {
            // An unrecognised id still falls through to Complete, so the store will not deliver it
            // again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Indicate we have handled this purchase, we will not be informed of it again.
        return PurchaseProcessingResult.Complete;
    }

    // Called when a purchase fails.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
