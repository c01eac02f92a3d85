using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Single store helper kept across scene loads. The store references are static, so purchasing is
/// initialized once per run even if instances change.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on the Google Play Developer Console.

	public static Purchaser Instance;

    // General product identifiers for the coin packs and the no-ads product.
    // Use these handles in the code to reference which product to purchase.
	static string kProductIDNonConsumable_1 = "art_1";
	/// <summary>
	/// Each general id maps to one Google Play product id. Ids 1–4 grant coins in ProcessPurchase,
	/// and id 5 is the no-ads product.
	/// </summary>
	static string kProductNameGooglePlayNonConsumable_1 = "talking_003_id_1";

	static string kProductIDNonConsumable_2  = "art_2";
	static string kProductNameGooglePlayNonConsumable_2 = "talking_003_id_2";

	static string kProductIDNonConsumable_3  = "art_3";
	static string kProductNameGooglePlayNonConsumable_3 = "talking_003_id_3";

	static string kProductIDNonConsumable_4  = "art_4";
	static string kProductNameGooglePlayNonConsumable_4 = "talking_003_id_4";

	static string kProductIDNonConsumable_5  = "art_5";
	static string kProductNameGooglePlayNonConsumable_5 = "talking_003_id_noads";


	/// <summary>
	/// Localized price strings. They stay empty until OsveziCene runs after initialization has
	/// succeeded.
	/// </summary>
	public static string kProductIDNonConsumable_localPrice_1 = string.Empty;
	public static string kProductIDNonConsumable_localPrice_2 = string.Empty;
	public static string kProductIDNonConsumable_localPrice_3 = string.Empty;
	public static string kProductIDNonConsumable_localPrice_4 = string.Empty;
	public static string kProductIDNonConsumable_localPrice_5 = string.Empty;
	public void Awake(){
		if (Instance == null) {
			// If not, set the instance to this
			Instance = this;
			// Only the first instance survives scene loads. Later copies take the else branch and
			// are destroyed.
			DontDestroyOnLoad (gameObject);

		}else if (Instance != this) {
			// If my instance is already set and it's not this one, destroy this one, because we
			// only need one shopping helper
			Destroy (gameObject);
			// Returning here keeps a destroyed duplicate from starting a second initialization.
			return;
		}

		// The controller is static, so this is skipped once an earlier instance has finished
		// initializing.
		if (m_StoreController == null) {
			this.InitializePurchasing ();
		}
	}

    /// <summary>
    /// Both stay null until OnInitialized sets them together, and IsInitialized requires both.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // inicijalizacija - only once
    public void InitializePurchasing() 
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct(kProductIDNonConsumable_1, ProductType.Consumable, new IDs() {
                { kProductNameGooglePlayNonConsumable_1, GooglePlay.Name }                           
        });

		// Despite their names, products 1–4 are registered as Consumable, so each can be bought
		// repeatedly. Only product 5 is NonConsumable.
		builder.AddProduct(kProductIDNonConsumable_2, ProductType.Consumable, new IDs() {
			{ kProductNameGooglePlayNonConsumable_2, GooglePlay.Name }                           
		});

		builder.AddProduct(kProductIDNonConsumable_3, ProductType.Consumable, new IDs() {
			{ kProductNameGooglePlayNonConsumable_3, GooglePlay.Name }                           
		});

		builder.AddProduct(kProductIDNonConsumable_4, ProductType.Consumable, new IDs() {
			{ kProductNameGooglePlayNonConsumable_4, GooglePlay.Name }                           
		});

		// NonConsumable, so the store keeps ownership of the no-ads product and can restore it.
		builder.AddProduct(kProductIDNonConsumable_5, ProductType.NonConsumable, new IDs() {
			{ kProductNameGooglePlayNonConsumable_5, GooglePlay.Name }                           
		});

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

	public void OsveziCene()
	{
		// Before initialization this returns silently, and the price strings keep their previous
		// values.
		if (!IsInitialized())
		{
			return;
		}
		// Looked up by general id. The store supplies a ready-formatted price in the user's
		// currency.
		kProductIDNonConsumable_localPrice_1   =m_StoreController.products.WithID(kProductIDNonConsumable_1).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_2   =m_StoreController.products.WithID(kProductIDNonConsumable_2).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_3   =m_StoreController.products.WithID(kProductIDNonConsumable_3).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_4   =m_StoreController.products.WithID(kProductIDNonConsumable_4).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_5   =m_StoreController.products.WithID(kProductIDNonConsumable_5).metadata.localizedPriceString;

	}
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    // 5 functions to buy products ----------------------------------------------------------------

	public void BuyNonConsumable_1()
	{
		// Buy the product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable_1);
	}

	public void BuyNonConsumable_2()
	{
		// Buy the product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable_2);
	}

	public void BuyNonConsumable_3()
	{
		// Buy the product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable_3);
	}

	public void BuyNonConsumable_4()
	{
		// Buy the product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable_4);
	}

	public void BuyNonConsumable_5()
	{
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable_5);
	}
    // izvrsava se pri pokusaju kupovine
    void BuyProductID(string productId)
    {
        // Any exception is logged and swallowed, so a UI caller never sees a failure.
        try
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
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    // This returns at once. The outcome arrives later through ProcessPurchase or
                    // OnPurchaseFailed.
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
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

	// ---------------------------------------------------------------------------------------------

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.

    public void RestorePurchases()
    {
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
        
    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The store references stay null after this, so buying and OsveziCene do nothing. Nothing here
    /// retries initialization.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


	/// <summary>
	/// Rewards are granted synchronously before returning. Pack n adds 200 × n coins, e.g. pack 3
	/// adds 600.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
    {
			
		// Ordinal comparison, so ids must match exactly, including case.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_1, StringComparison.Ordinal))
		    {
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Managers.Coin.AddCoins (200);


			}
			else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_2, StringComparison.Ordinal))
		{
			Managers.Coin.AddCoins (400);


		}
			else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_3, StringComparison.Ordinal))
		{
			Managers.Coin.AddCoins (600);

		}
			else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_4, StringComparison.Ordinal))
		{
			Managers.Coin.AddCoins (800);

			
		}
			else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_5, StringComparison.Ordinal))
		{
				// Saved to PlayerPrefs so it persists across launches, and also set on
				// adsUnity.No_ads for the current session.
				PlayerPrefs.SetInt("no_ads", 1);
				adsUnity.No_ads = 1;

		} else 
		{
			// Unrecognized ids are only logged but are still reported Complete below, so the store
			// will not deliver them again.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific id rather than the general id.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
