/*
 * Sets up Unity IAP for four consumable point products, each registered under the same id on the
 * Apple and Google stores. It then starts purchases, restores Apple transactions and handles the
 * store callbacks. The controller and extension provider are static, so all instances share one
 * initialization. They are stored only when the Apple restore run inside OnInitialized reports
 * success; until then BuyProductID shows an unavailable popup. Validated receipts go to the game
 * server unless local data is in use, and failures reach the user through the shared popup, whose
 * OK button calls Close.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Store;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    // Product identifiers for all products capable of being purchased.
    public const string productId1 = "point_01";
    public const string productId2 = "point_02";
    public const string productId3 = "point_03";
    public const string productId4 = "point_04";

    // Unity Purchasing system
    private static IStoreController storeController;
    // A set of managers that provide unique services for various store platforms.
    private static IExtensionProvider extensionProvider;

    public string ProductId;

    void Start()
    {   
        // InitializePurchasing returns at once when the static controller and provider are already
        // set, so the products are not registered again.
        InitializePurchasing();
    }

    private bool IsInitialized()
    {
        // Both references must be set. OnInitialized assigns them together, so this stays false
        // until the restore callback succeeds.
        return storeController != null && extensionProvider != null;
    }

    // Initialize the In App Purchasing service.
    public void InitializePurchasing()
    {
        if (IsInitialized())
            return;
        
        StandardPurchasingModule module = StandardPurchasingModule.Instance();        
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

        // Each IDs entry maps the same product id for both stores, so one id string works on
        // either platform.
        builder.AddProduct(productId1, ProductType.Consumable, new IDs { { productId1, AppleAppStore.Name }, { productId1, GooglePlay.Name },});
        builder.AddProduct(productId2, ProductType.Consumable, new IDs { { productId2, AppleAppStore.Name }, { productId2, GooglePlay.Name }, });
        builder.AddProduct(productId3, ProductType.Consumable, new IDs { { productId3, AppleAppStore.Name }, { productId3, GooglePlay.Name }, });
        builder.AddProduct(productId4, ProductType.Consumable, new IDs { { productId4, AppleAppStore.Name }, { productId4, GooglePlay.Name }, });        

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    
    /// <summary>
    /// A purchase starts only when the store is initialized and the product exists and is
    /// available. Every other case ends in a log line, and only the uninitialized case also opens a
    /// popup.
    /// </summary>
    public void BuyProductID(string productId)
    {        
        try
        {
            if (IsInitialized())            
            {
                // WithID returns null for an unknown id, which falls to the logged-failure branch
                // without a popup.
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing\u00A0product\u00A0asychronously:\u00A0'{0}'", product.definition.id));
                    // The outcome arrives later through ProcessPurchase or OnPurchaseFailed, not
                    // from this call.
                    storeController.InitiatePurchase(product);                    
                }
                else
                    Debug.Log("BuyProductID:\u00A0FAIL.\u00A0Not\u00A0purchasing\u00A0product,\u00A0either\u00A0is\u00A0not\u00A0found\u00A0or\u00A0is\u00A0not\u00A0available\u00A0for\u00A0purchase");
            }
            else
            {
                Debug.Log("BuyProductID\u00A0FAIL.\u00A0Not\u00A0initialized.");

                string txt = GameFlow.GetStringTex("shopFalsePurchasingUnavailable");
                string ok = GameFlow.GetStringTex("btnOk");
                // This is the same lazy popup lookup as in the menus: fetched once from
                // CanvasBase, scaled by 3 and cached on GameFlow.
                if (GameFlow.Flow.canvas_Popup == null)
                {
                    GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;

                    go.transform.localScale = new Vector3(3, 3, 1);

                    go.name = go.name.Replace("(Clone)", string.Empty);

                    GameFlow.Flow.canvas_Popup = go.GetComponent<Canvas_Popup>();
                }
                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, ok, txt, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Court);
                // Listeners are cleared so the shared OK button calls only Close and no handler
                // left by an earlier popup.
                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);
            }
        }
        catch (System.Exception e)
        {
            // Any exception from the lookup or the popup setup is logged and swallowed, so it does
            // not propagate to the caller.
            Debug.Log("BuyProductID:\u00A0FAIL.\u00A0Exception\u00A0during\u00A0purchase.\u00A0" + e);
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchase()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases\u00A0FAIL.\u00A0Not\u00A0initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases\u00A0started\u00A0...");
            
            // Fetch the Apple store-specific subsystem.
            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases\u00A0continuing:\u00A0" + result + ".\u00A0If\u00A0no\u00A0further\u00A0messages,\u00A0no\u00A0purchases\u00A0available\u00A0to\u00A0restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases\u00A0FAIL.\u00A0Not\u00A0supported\u00A0on\u00A0this\u00A0platform.\u00A0Current\u00A0=\u00A0" + Application.platform);
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // The restore runs as soon as initialization finishes. The store references are kept only
        // when its callback reports true; on false they stay null.
        var apple = ep.GetExtension<IAppleExtensions>();

        apple.RestoreTransactions(result =>
        {
            if (result == true)
            {
                Debug.Log("OnInitialized\u00A0:\u00A0PASS");

                // Obtain the main Purchasing Manager. The interface that is generalized for all store implementations.
                storeController = sc;
                // Obtain the extension management interface (and specifically the Apple-specific one).
                extensionProvider = ep;
            }
        });
    }

    // Indicate if the initalization process failed.
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        // Nothing is retried here, so IsInitialized stays false and later purchases show the
        // unavailable popup.
        Debug.Log("OnInitializeFailed\u00A0InitializationFailureReason:" + reason);
    }

    /// <summary>
    /// This runs for new purchases and for transactions replayed by a restore. The same Complete
    /// result is returned whether or not validation passed.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool validPurchase = true; // Presume valid for platforms with no R.V.

        // The validator checks receipts against the GooglePlayTangle and AppleTangle data for this
        // app's bundle identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
        
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            // Each receipt is only logged; the products are not compared with the four ids here.
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);

                // Each receipt is tried as both store types. At most one cast succeeds, so
                // store-specific fields are logged only for that platform.
                GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                if (null != google)
                {
                    Debug.Log(google.purchaseState);
                    Debug.Log(google.purchaseToken);
                }

                AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                if (null != apple)
                {
                    Debug.Log(apple.originalTransactionIdentifier);
                    Debug.Log(apple.cancellationDate);
                    Debug.Log(apple.quantity);
                }
            }
        }
        catch (IAPSecurityException)
        {
            // When validation fails, the server call below is skipped.
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
        
        // You should unlock the content here.
        if (validPurchase && !GameFlow.Flow.bLocalData)
        {
            // The raw receipt string is sent. In local-data mode the server call is skipped even
            // for a valid purchase.
            TheLostServer.Instance.ItemBuy(args.purchasedProduct.receipt);
        }
        // Indicate we have handled this purchase, we will not be informed of it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The store-specific id goes only to the log; the user sees just the localized text chosen
        // below.
        Debug.Log(string.Format("OnPurchaseFailed:\u00A0FAIL.\u00A0Product:\u00A0'{0}',\u00A0PurchaseFailureReason:\u00A0{1}", product.definition.storeSpecificId, failureReason));

        // txt stays empty for any reason without a case, so the popup then shows no message.
        string txt = string.Empty;        
        switch (failureReason)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                txt = GameFlow.GetStringTex("shopFalsePurchasingUnavailable");                
                break;
            case PurchaseFailureReason.ExistingPurchasePending:
                txt = GameFlow.GetStringTex("shopFalseExistingPurchasePending");                
                break;
            case PurchaseFailureReason.ProductUnavailable:
                txt = GameFlow.GetStringTex("shopFalseProductUnavailable");                
                break;
            case PurchaseFailureReason.SignatureInvalid:
                txt = GameFlow.GetStringTex("shopFalseSignatureInvalid");              
                break;
            case PurchaseFailureReason.UserCancelled:
                txt = GameFlow.GetStringTex("shopFalseUserCancelled");
                break;
            case PurchaseFailureReason.PaymentDeclined:                
                txt = GameFlow.GetStringTex("shopFalsePaymentDeclined");               
                break;
            case PurchaseFailureReason.Unknown:
                // For Unknown, non-consumable and subscription products get the
                // product-unavailable text, while consumables such as the four point products get
                // the generic unknown text.
                if (product.definition.type == ProductType.NonConsumable || product.definition.type == ProductType.Subscription)
                {
                    txt = GameFlow.GetStringTex("shopFalseProductUnavailable");
                }
                else
                {
                    txt = GameFlow.GetStringTex("shopFalseUnknown");
                }                
                break;
        }

        string ok = GameFlow.GetStringTex("btnOk");
        if (GameFlow.Flow.canvas_Popup == null)
        {
            GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;

            go.transform.localScale = new Vector3(3, 3, 1);

            go.name = go.name.Replace("(Clone)", string.Empty);

            GameFlow.Flow.canvas_Popup = go.GetComponent<Canvas_Popup>();
        }
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
        // This uses popup type Court with a single OK button, as in BuyProductID's uninitialized
        // branch.
        GameFlow.Flow.canvas_Popup.SetPopup(0, 0, ok, txt, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Court);
        GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
        GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);
    }

    void Close()
    {        
        // Close only hides the popup and leaves the listeners in place; the next opener replaces
        // them.
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
    }
}
