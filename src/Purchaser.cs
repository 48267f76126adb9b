/*
 * Connects the store screen to Unity IAP. Start either begins asynchronous initialization with one
 * consumable and one non-consumable product, or, if a static controller is still held from an
 * earlier instance, fills in the prices at once. OnInitialized keeps the controller and extension
 * provider in static fields and writes the localized prices into the UI. A purchase runs from
 * BuyProductID to the store and back through ProcessPurchase, which grants the reward by writing
 * PlayerPrefs keys. Failures put one message into all nine error labels and show the error box.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Sound name sent to whichever audio manager Start picked; it plays on every buy attempt,
    /// including ones that fail.
    /// </summary>
    private string click = "Click";

	public Text descriptionText1;
	public Text priceText1;
	public Text descriptionText2;
	public Text priceText2;
	public Text descriptionText3;
	public Text priceText3;
	public Text descriptionText4;
	public Text priceText4;
	public Text descriptionText5;
	public Text priceText5;
	public Text descriptionText6;
	public Text priceText6;

	private string texto;
	private string texto1;
	private string texto2;
	private string texto3;
	private string texto4;
	private string texto5;
	private string texto6;
	private string texto7;
	private string texto8;
	private string texto9;
	private string texto10;


	public GameObject botonbuy1;
	public GameObject botonbuy2;
	public GameObject botonbuy3;
	public GameObject botonbuy4;
	public GameObject botonbuy5;
	public GameObject botonbuy6;

	public GameObject botonRestore;

	/// <summary>
	/// Holds the last count computed by doExtraSolutions; the lasting value lives in PlayerPrefs
	/// under NumSoluciones.
	/// </summary>
	public int numSoluciones;

	public GameObject cajaErrorIAP;
	/// <summary>
	/// Message shared between the code that chooses an error and doError, which copies it to the
	/// labels; it must be set before doError runs.
	/// </summary>
	string errorText;

    public Text errorText1;
    public Text errorText2;
    public Text errorText3;
    public Text errorText4;
    public Text errorText5;
    public Text errorText6;
    public Text errorText7;
    public Text errorText8;
    public Text errorText9;

    /// <summary>
    /// Reset to 0 each time InitializePurchasing starts and set to 1 only by a
    /// PurchasingUnavailable failure; BuyProductID reads it to pick its message.
    /// </summary>
    public int errorOninit;

    /// <summary>
    /// Start assigns only one of these two, chosen by callingScene, and BuyProductID repeats the
    /// same test, so the manager it calls is always the assigned one.
    /// </summary>
    private AudioManager0 audioManager0;
    private AudioManager audioManager;

    /// <summary>
    /// Static so the connection outlives this component: a later Purchaser sees m_StoreController
    /// already set in Start and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Store identifiers registered with the builder; ProcessPurchase and doInformarProductos match
    /// incoming products against these exact strings.
    /// </summary>
    public static string kProductIDConsumable1 = "com.zaltarix.flowfountain.extrahints";
    public static string kProductIDNonConsumable1 = "com.zaltarix.flowfountain.removeads";

    bool processPurchaseCalled; //if purchases are restored this value will always be true. If this value is false it means that the purchases are not restored

    // Start is called before the first frame update
    void Start()
    {
        // A callingScene of 1 or less selects AudioManager0, and anything higher selects
        // AudioManager.
        if (UIManagerSelScript0.callingScene <= 1)
        {
            audioManager0 = AudioManager0.instance;
        }
        else
        {
            audioManager = AudioManager.instance;
        }
        

        // A held controller means an earlier initialization succeeded, so only the labels need
        // prices. Otherwise the prices arrive later through OnInitialized.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        else
        {
            doInformarProductos();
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
        builder.AddProduct(kProductIDConsumable1, ProductType.Consumable);

        builder.AddProduct(kProductIDNonConsumable1, ProductType.NonConsumable);


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        // Clears any earlier PurchasingUnavailable mark for this attempt; OnInitializeFailed sets
        // it again if the new attempt fails the same way.
        errorOninit = 0;
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable1()
    {
        // Buy the consumable product using its general identifier. 
        BuyProductID(kProductIDConsumable1);
    }

	public void BuyNonConsumable1()
	{
        // Buy the non-consumable product using its general identifier. 
        BuyProductID(kProductIDNonConsumable1);
    }

    /// <summary>
    /// Plays the click, then either starts a store purchase or, when the store is not initialized,
    /// shows an error and disables all six buy buttons. If the product is missing or not available
    /// to purchase, nothing further happens.
    /// </summary>
    void BuyProductID(string productId)
    {

        if (UIManagerSelScript0.callingScene <= 1)
        {
            audioManager0.PlaySound(click);
        }
        else
        {
            audioManager.PlaySound(click);
        }


        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet.
            if (errorOninit == 1)
            {
                // errorOninit is 1 only after a PurchasingUnavailable failure, so the message
                // points at billing settings; in any other state it points at the connection.
                errorText = "No products available for purchase! Check billing in device settings";
            }
            else
            {
                errorText = "No products available for purchase! Check your internet connection";
            }
            doError();
            cajaErrorIAP.SetActive(true);
            // Within this class, only the Apple restore callback sets these buttons interactable
            // again.
            botonbuy1.GetComponent<Button>().interactable = false;
            botonbuy2.GetComponent<Button>().interactable = false;
            botonbuy3.GetComponent<Button>().interactable = false;
            botonbuy4.GetComponent<Button>().interactable = false;
            botonbuy5.GetComponent<Button>().interactable = false;
            botonbuy6.GetComponent<Button>().interactable = false;
        }
    }
    

    /// <summary>
    /// Copies errorText into all nine labels so each place that can show the error shows the same
    /// message. Callers set errorText first and activate cajaErrorIAP afterwards.
    /// </summary>
    public void doError()
	{
        errorText1.text = errorText;
        errorText2.text = errorText;
        errorText3.text = errorText;
        errorText4.text = errorText;
        errorText5.text = errorText;
        errorText6.text = errorText;
        errorText7.text = errorText;
        errorText8.text = errorText;
        errorText9.text = errorText;
	}

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... stop restoring.
            return;
        }

        // Cleared before the restore starts, so that ProcessPurchase, which sets it, shows whether
        // any purchase was replayed during this restore.
        processPurchaseCalled = false;
        // The restore and buy buttons are locked while the restore runs; the Apple callback below
        // unlocks them.
        botonRestore.GetComponent<Button>().interactable = false;
        botonbuy1.GetComponent<Button>().interactable = false;
        botonbuy2.GetComponent<Button>().interactable = false;
        botonbuy3.GetComponent<Button>().interactable = false;
        botonbuy4.GetComponent<Button>().interactable = false;
        botonbuy5.GetComponent<Button>().interactable = false;
        botonbuy6.GetComponent<Button>().interactable = false;

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The buy buttons come back whatever the result, but the restore button comes back
                // only when the restore reports success.
                if (result)
                {
                    botonRestore.GetComponent<Button>().interactable = true;
                }
                botonbuy1.GetComponent<Button>().interactable = true;
                botonbuy2.GetComponent<Button>().interactable = true;
                botonbuy3.GetComponent<Button>().interactable = true;
                botonbuy4.GetComponent<Button>().interactable = true;
                botonbuy5.GetComponent<Button>().interactable = true;
                botonbuy6.GetComponent<Button>().interactable = true;
            });
            
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        // Prices can be read only once the controller exists, so on first initialization the
        // labels are filled here.
        doInformarProductos();
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Share the reason with the user.
        errorText = "No products available for purchase!";

        // Only PurchasingUnavailable changes the text and sets errorOninit. AppNotKnown,
        // NoProductsAvailable and any other reason keep the generic message.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                {
                    errorOninit = 1;
                    errorText = "Billing disabled!";
                    break;
                }
            case InitializationFailureReason.NoProductsAvailable:
                break;
        }

        doError();
        cajaErrorIAP.SetActive(true);
    }

    // This is processPurchaseCalled both for consumables and non consumables
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Set for every purchase callback, including purchases replayed by RestorePurchases.
        processPurchaseCalled = true;
        // An ordinal match on the product id picks the reward. An id matching neither constant
        // grants nothing, yet it is still reported Complete, so the store will not send it again.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable1, StringComparison.Ordinal))
        {
        // add extra solutions
            doExtraSolutions();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable1, StringComparison.Ordinal))
        {
            // deactivate ads
            doRemoveAds();
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed.
    }

    /// <summary>
    /// Walks every product the controller knows and writes each matching localized price string
    /// into its label: the non-consumable into priceText1 and the consumable into priceText6. It
    /// needs m_StoreController set, which both callers ensure before calling.
    /// </summary>
    public void doInformarProductos()
    {
        Product[] product = m_StoreController.products.all;

        foreach (Product p in product)
        {

            if (p.definition.id == kProductIDNonConsumable1)
            {
                priceText1.text = p.metadata.localizedPriceString;
            }

            if (p.definition.id == kProductIDConsumable1)
            {
                priceText6.text = p.metadata.localizedPriceString;
            }
        }
    }

    // MANUAL
    public void testBuyConsumable1()
    {
        // These test methods call the grant methods directly and never contact the store, so the
        // reward logic can run without a real purchase.
        doExtraSolutions();
    }

	public void testBuyNonConsumable1()
	{
        doRemoveAds();
    }

    /// <summary>
    /// The grants used from here on are reachable only through these test methods; neither
    /// registered product leads to them.
    /// </summary>
    public void testBuyNonConsumable2()
    {
        doActiveAll();
    }

    public void testBuyNonConsumable3()
    {
        doActiveMaster();
    }

    public void testBuyNonConsumable4()
    {
        doActiveGenius();
    }

    public void testBuyNonConsumable5()
    {
        doActiveManiac();
    }


    /// <summary>
    /// Persists the ad flag and sets UIManagerStoreScript.changed for the code that reads it.
    /// </summary>
    public void doRemoveAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        UIManagerStoreScript.changed = true;
    }

    /// <summary>
    /// Reads the stored count, defaulting to 6 when the key is absent, adds 20 and writes it back.
    /// A first purchase stores 26 and a second stores 46. Because the method adds to the stored
    /// value, each consumable callback grants 20 more.
    /// </summary>
    public void doExtraSolutions()
    {
        numSoluciones = PlayerPrefs.GetInt("NumSoluciones", 6);
        numSoluciones = numSoluciones + 20;
        PlayerPrefs.SetInt("NumSoluciones", numSoluciones);
    }

   

    /// <summary>
    /// Sets RemoveAds and every unlock flag at once, including Big, which no other method here
    /// sets.
    /// </summary>
    public void doActiveAll()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("Master", 1);
        PlayerPrefs.SetInt("Genius", 1);
        PlayerPrefs.SetInt("Big", 1);
        PlayerPrefs.SetInt("Maniac", 1);
        UIManagerStoreScript.changed = true;
    }

    /// <summary>
    /// Each single-unlock grant also sets RemoveAds, so any unlock removes ads too.
    /// </summary>
    public void doActiveMaster()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("Master", 1);
        UIManagerStoreScript.changed = true;
    }

    public void doActiveGenius()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("Genius", 1);
        UIManagerStoreScript.changed = true;
    }

    public void doActiveManiac()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("Maniac", 1);
        UIManagerStoreScript.changed = true;
    }
}
