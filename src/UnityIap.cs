/*
 * Wraps Unity IAP to sell ad removal, seven non-consumable packs and a VIP subscription. Start
 * calls InitializePurchasing, which registers every product ID through InitKey and gives this
 * object to UnityPurchasing as its listener. OnInitialized then stores the controller and
 * extension provider in static fields and syncs VIP state from existing receipts. Each Buy method
 * sets API.Instance.IsPauseSystem and passes an ID to BuyProductID. The store replies through
 * ProcessPurchase, which unlocks content, or through OnPurchaseFailed, which raises
 * OnPurcharseFail. Results are kept in PlayerPrefs under Config keys and shown through
 * CanvasController panels.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class UnityIap : MonoBehaviour, IStoreListener
{
    private static UnityIap _instance;
    /// <summary>
    /// On first use it finds the UnityIap in the scene and marks it to survive scene loads, so
    /// callers may use Instance before this object's Awake has run.
    /// </summary>
    public static UnityIap Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UnityIap>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Invoked with no arguments from OnPurchaseFailed. While nothing is subscribed it is null and
    /// the call is skipped.
    /// </summary>
    public static PurcharseFail OnPurcharseFail;

    //This is vip member key
    public static string kProductIDSubscription = "subscription";
    /// <summary>
    /// A Google Play store-specific ID that InitKey maps onto kProductIDSubscription. Other stores
    /// use kProductIDSubscription itself.
    /// </summary>
    private static string kProductNameGooglePlaySubscription = "subscription_vip";

    public delegate void PurcharseFail();

    /// <summary>
    /// These are static so they outlive this component. Both are set only in OnInitialized, and
    /// IsInitialized requires both to be non-null.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public const string RemoveAdsKey = "com.sk.no_ads";
    public const string RemoveAdsAndContinueKey = "com.sk.no_ads_and_continue";
    public const string Pack1 = "com.sk.pack1";
    public const string Pack2 = "com.sk.pack2";
    public const string Pack3 = "com.sk.pack3";
    public const string Pack4 = "com.sk.pack4";
    public const string Pack5 = "com.sk.pack5";
    public const string Pack6 = "com.sk.pack6";
    public const string Pack7 = "com.sk.pack7";

    /// <summary>
    /// Keeps one persistent instance. The first to awake claims _instance, and any later copy, such
    /// as one in a reloaded scene, destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Checking the static controller stops a new instance from starting a second initialization
    /// once the store is already set up.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        InitKey(builder);

        // Initialization is asynchronous. Until OnInitialized fires, IsInitialized stays false,
        // and BuyProductID and RestorePurchases only log and return.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// Core functions:
    //--------------------------------
    public void BuyConsumable()
    {
    }

    public void BuyNonConsumable()
    {
    }

    /// <summary>
    /// Each pack method sets API.Instance.IsPauseSystem before buying. PackN leads to ActivePack(N
    /// - 1) in ProcessPurchase, so Pack1 unlocks index 0 and Pack7 unlocks index 6.
    /// </summary>
    public void ByPack1()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack1);
    }

    public void ByPack2()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack2);
    }
    public void ByPack3()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack3);
    }
    public void ByPack4()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack4);
    }
    public void ByPack5()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack5);
    }
    public void ByPack6()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack6);
    }
    public void ByPack7()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(Pack7);
    }

    /// <summary>
    /// On success, ProcessPurchase hides the banner, stores Config.No_Ads as 1 and disables
    /// BtnRemoveAds in the settings scene.
    /// </summary>
    public void NoAds()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(RemoveAdsKey);
    }

    /// <summary>
    /// On success, ProcessPurchase sets Config.No_Ads_Continue and disables both ad buttons in the
    /// settings scene.
    /// </summary>
    public void NoAdsAndContinue()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(RemoveAdsAndContinueKey);
    }

    /// <summary>
    /// A successful purchase here and a receipt found in OnInitialized run the same VIP unlock
    /// calls.
    /// </summary>
    public void BuyVipMember()
    {
        API.Instance.IsPauseSystem = true;
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// Reads the Apple app receipt from a new configuration builder. If it is present, the method
    /// decodes it from base64, validates it locally with AppleValidator and logs each in-app
    /// receipt. It changes no state.
    /// </summary>
    public void BuySubscription()
    {
        //Fetch the Apple receipt
        var appleConfig = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()).Configure<IAppleConfiguration>();
        string receiptString = appleConfig.appReceipt;

        //Check if it isn't null or empty
        if (!string.IsNullOrEmpty(receiptString))
        {
            Debug.Log(receiptString);
            //It has to be converted to an array of bytes
            var receiptBytes = Convert.FromBase64String(receiptString);
            //Create AppleValidator,
            //You can obfuscate your apps receipt validation public key by using the Tangle tool in the menu Window > Unity IAP > Receipt Validation Obfuscator
            var appleValidator = new AppleValidator(AppleTangle.Data());

            //Validate the byte array
            var result = appleValidator.Validate(receiptBytes);
            // The expiry and cancellation dates are only logged, never compared or stored.
            foreach (AppleInAppPurchaseReceipt productReceipt in result.inAppPurchaseReceipts)
            {
                //This is what you get back which can be usefull
                Debug.Log("PRODUCTID: " + productReceipt.productID);
                Debug.Log("PURCHASE DATE: " + productReceipt.purchaseDate);
                Debug.Log("EXPIRATION DATE: " + productReceipt.subscriptionExpirationDate);
                Debug.Log("CANCELDATE DATE: " + productReceipt.cancellationDate);

            }
        }
    }

    /// <summary>
    /// Shared by every Buy method. Neither failure case reaches OnPurcharseFail; both only write to
    /// the log.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ...
            if (product != null && product.availableToPurchase)
            {

                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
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
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        Debug.Log("restore purchase");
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
            Debug.Log("RestorePurchases isn't supported on this platform.");
        }
    }

   
    /// <summary>
    /// Called by Unity IAP once initialization succeeds. After storing the references, it walks
    /// every registered product and judges each by its own hasReceipt alone. A product with a
    /// receipt runs the VIP unlock and sets Config.IsVipMember to 1. A product without one sets it
    /// to 0, shows the banner, closes knife entry 428 and calls NoneBuyVip.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        foreach (var product in controller.products.all)
        {
            var data = new GooglePurchaseData(product.receipt);

            if (product.hasReceipt)
            {
                // These are the same unlock steps as the subscription branch of ProcessPurchase:
                // ActivePack(7), the home and VIP panel updates, the PlayerPrefs flag and hiding
                // the banner.
                CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(7);
                CanvasController.Ins.HomeScence.GetComponent<HomeScenceController>().BuyVipSuccess();
                
                CanvasController.Ins.PanelVipMember.GetComponent<PanelVipMember>().BuyVipSuccess();
                PlayerPrefs.SetInt(Config.IsVipMember, 1);
                API.Instance.HideBanner();
                if (data.json.autoRenewing == "true")
                {

                }
            }
            else
            {
                PlayerPrefs.SetInt(Config.IsVipMember, 0);
                API.Instance.ShowBanner();
                // Index 428 requires DataKnifeShop to hold at least 429 entries. SaveDataPlayer
                // writes the change to PlayerPrefs at once.
                LoadDataPlayer.PlayerData.DataKnifeShop[428].IsKnifeOpen = false;
                LoadDataPlayer.SaveDataPlayer();
                
                CanvasController.Ins.HomeScence.GetComponent<HomeScenceController>().NoneBuyVip();
            }
        }
    }

    /// <summary>
    /// Only logs the reason. Nothing here retries, so buys and restores keep logging "Not
    /// initialized" until InitializePurchasing is called again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Called by Unity IAP for each purchase to deliver, including restored ones. The product ID is
    /// compared ordinally against each known key, exactly one branch runs, and an unknown ID is
    /// only logged.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("process purchase");

        // Pack1 through Pack7 map to ActivePack indices 0 through 6. Index 7 belongs to the
        // subscription branch.
        if (String.Equals(args.purchasedProduct.definition.id, Pack1, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(0);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Pack2, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Pack3, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(2);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Pack4, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(3);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Pack5, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(4);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Pack6, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(5);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Pack7, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(6);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, RemoveAdsKey, StringComparison.Ordinal))
        {
            //NoAdNotification
            API.Instance.HideBanner();
            // SetInt keeps the flag in memory until PlayerPrefs.Save below writes it to disk.
            PlayerPrefs.SetInt(Config.No_Ads, 1);
            CanvasController.Ins.SettingScence.GetComponent<SettingScenceController>().BtnRemoveAds.interactable = false;
            
        }
        else if (String.Equals(args.purchasedProduct.definition.id, RemoveAdsAndContinueKey, StringComparison.Ordinal))
        {
            API.Instance.HideBanner();
            PlayerPrefs.SetInt(Config.No_Ads_Continue, 1);
            CanvasController.Ins.SettingScence.GetComponent<SettingScenceController>().BtnRemoveAds.interactable = false;
            
            // This product also disables the plain remove-ads button, so neither ad purchase can
            // be started again from settings.
            CanvasController.Ins.SettingScence.GetComponent<SettingScenceController>().BtnRemoveAdsContinue.interactable = false;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActivePack(7);
            CanvasController.Ins.HomeScence.GetComponent<HomeScenceController>().BuyVipSuccess();
            CanvasController.Ins.PanelVipMember.GetComponent<PanelVipMember>().BuyVipSuccess();
            PlayerPrefs.SetInt(Config.IsVipMember, 1);
            API.Instance.HideBanner();
        }
        // Or ... an unknown product has been purchased by this user. Fill in additional products here....
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Writes every flag set above to disk before the purchase is reported complete.
        PlayerPrefs.Save();
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Forwards every failure to OnPurcharseFail without the product or the reason. The null check
    /// skips the call when nothing has subscribed.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (OnPurcharseFail != null)
        {
            OnPurcharseFail();
        }
    }

    /// <summary>
    /// Registers every product ID before initialization. A product must be added here for WithID in
    /// BuyProductID to find it. Ad removal and the packs are non-consumable, and only the
    /// subscription gets a Google Play-specific ID.
    /// </summary>
    public void InitKey(ConfigurationBuilder builder)
    {
        builder.AddProduct(RemoveAdsKey, ProductType.NonConsumable);
        builder.AddProduct(RemoveAdsAndContinueKey, ProductType.NonConsumable);
        builder.AddProduct(Pack1, ProductType.NonConsumable);
        builder.AddProduct(Pack2, ProductType.NonConsumable);
        builder.AddProduct(Pack3, ProductType.NonConsumable);
        builder.AddProduct(Pack4, ProductType.NonConsumable);
        builder.AddProduct(Pack5, ProductType.NonConsumable);
        builder.AddProduct(Pack6, ProductType.NonConsumable);
        builder.AddProduct(Pack7, ProductType.NonConsumable);

        //Google Play support Vip Member Key
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs
        {
            { kProductNameGooglePlaySubscription, GooglePlay.Name }
        });
    }
}
