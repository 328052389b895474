using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPConnection : IStoreListener
{
    string purchaseId = string.Empty;

    IStoreController controller;
    IExtensionProvider extensions;

    bool _purchasing = false;

    const string VIP_RECEIPT_RECORD_NAME = "VipReceiptRecord";

    private bool subscriptionValid = false;

    private static IAPConnection _instance;

    private IAPConnection()
    {
        var hasVIPRecord = PlayerPrefs.GetString(VIP_RECEIPT_RECORD_NAME, string.Empty);
        if (!hasVIPRecord.Equals(string.Empty))
        {
            Debug.Log("IAPConnection  have receipt record.");
            subscriptionValid = IsReceiptValid(hasVIPRecord);
        }
        else
        {
            Debug.Log("IAPConnection  do not have receipt record.");
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct("JO_2000Coins", ProductType.Consumable, new IDs()
        {
            {"jo_2000coins", "GooglePlay"},
            { "JO_2000Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_5000Coins", ProductType.Consumable, new IDs()
        {
            {"jo_5000coins", "GooglePlay"},
            { "JO_5000Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_12000Coins", ProductType.Consumable, new IDs()
        {
            {"jo_12000coins", "GooglePlay"},
            { "JO_12000Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_21000Coins", ProductType.Consumable, new IDs()
        {
            {"jo_21000coins", "GooglePlay"},
            { "JO_21000Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_32000Coins", ProductType.Consumable, new IDs()
        {
            {"jo_32000coins", "GooglePlay"},
            { "JO_32000Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_45000Coins", ProductType.Consumable, new IDs()
        {
            {"jo_45000coins", "GooglePlay"},
            { "JO_45000Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_99999Coins", ProductType.Consumable, new IDs()
        {
            {"jo_99999coins", "GooglePlay"},
            { "JO_99999Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_199999Coins", ProductType.Consumable, new IDs()
        {
            {"jo_199999coins", "GooglePlay"},
            { "JO_199999Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_399999Coins", ProductType.Consumable, new IDs()
        {
            {"jo_399999coins", "GooglePlay"},
            { "JO_399999Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_599999Coins", ProductType.Consumable, new IDs()
        {
            {"jo_599999coins", "GooglePlay"},
            { "JO_599999Coins", "AppleAppStore" },
        });

        builder.AddProduct("JO_2Min1", ProductType.NonConsumable, new IDs()
        {
            {"jo_2min1", "GooglePlay"},
            { "JO_2Min1", "AppleAppStore" },
        });

        builder.AddProduct("JO_5Min", ProductType.NonConsumable, new IDs()
        {
            {"jo_5min", "GooglePlay"},
            { "JO_5Min", "AppleAppStore" },
        });

        builder.AddProduct("JO_RemoveAD", ProductType.NonConsumable, new IDs()
        {
            {"jo_removead", "GooglePlay"},
            { "JO_RemoveAD", "AppleAppStore" },
        });

        builder.AddProduct("JO_Pack1", ProductType.Consumable, new IDs()
        {
            {"jo_pack1", "GooglePlay"},
            { "JO_Pack1", "AppleAppStore" },
        });

        builder.AddProduct("JO_Pack2", ProductType.Consumable, new IDs()
        {
            {"jo_pack2", "GooglePlay"},
            { "JO_Pack2", "AppleAppStore" },
        });

        builder.AddProduct("JO_Vip", ProductType.Subscription, new IDs()
        {
            {"jo_vip", "GooglePlay"},
            { "JO_Vip", "AppleAppStore" },
        });

        UnityPurchasing.Initialize(this, builder);
    }

    #region IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
            if (result)
            {

            }
        });
        Debug.Log("IAPConnection  OnInitialized  enter.");
        CheckSubscriptionReceipt();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (!IsReceiptValid(e.purchasedProduct.receipt))
        {
            Debug.Log("IAPConnection  ProcessPurchase  Receipt is invalid.");
            GameEngine.GetInstance().PurchaseCorns("FAIL", !purchaseId.Equals(string.Empty));
            return PurchaseProcessingResult.Complete;
        }

        if (String.Equals(e.purchasedProduct.definition.id, "JO_2000Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("2000C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_5000Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("5000C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_12000Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("12000C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_21000Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("21000C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_32000Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("32000C", !purchaseId.Equals(string.Empty));
        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_45000Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("45000C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_99999Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("99999C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_199999Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("199999C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_399999Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("399999C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_599999Coins", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("599999C", !purchaseId.Equals(string.Empty));

        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_2Min1", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("2MIN", !purchaseId.Equals(string.Empty));
        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_5Min", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("5MIN", !purchaseId.Equals(string.Empty));
        }

        else if (String.Equals(e.purchasedProduct.definition.id, "JO_Pack1", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("Pack1", !purchaseId.Equals(string.Empty));
        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_Pack2", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("Pack2", !purchaseId.Equals(string.Empty));
        }
        else if (String.Equals(e.purchasedProduct.definition.id, "JO_RemoveAD", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("REMOVEAD", !purchaseId.Equals(string.Empty));
        }
        else if (string.Equals(e.purchasedProduct.definition.id, "JO_Vip", StringComparison.Ordinal))
        {
            GameEngine.GetInstance().PurchaseCorns("VIP", !purchaseId.Equals(string.Empty));
            StoreSubscriptionReceipt(e);
        }
        else
        {
            GameEngine.GetInstance().PurchaseCorns("FAIL", !purchaseId.Equals(string.Empty));
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        GameEngine.GetInstance().PurchaseCorns("FAIL", !purchaseId.Equals(string.Empty));
    }

    private static bool IsReceiptValid(string receipt)
    {
#if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX
        if (string.IsNullOrEmpty(receipt))
        {
            return false;
        }

        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        try
        {
            validator.Validate(receipt);
            return true;
        }
        catch (IAPSecurityException)
        {
            return false;
        }
#else
        return true;
#endif
    }

    private void StoreSubscriptionReceipt(PurchaseEventArgs e)
    {
        Debug.Log("IAPConnection  StoreSubscriptionReceipt  enter  hasReceipt=" + e.purchasedProduct.hasReceipt);
        if (e.purchasedProduct.hasReceipt)
        {
            Debug.Log("IAPConnection  StoreSubscriptionReceipt  receipt stored.");

            subscriptionValid = true;

            PlayerPrefs.SetString(VIP_RECEIPT_RECORD_NAME, e.purchasedProduct.receipt);
            PlayerPrefs.Save();
        }
    }

    private void CheckSubscriptionReceipt()
    {
        Debug.Log("IAPConnection  CheckSubscriptionReceipt  enter.");

        var hasVIPRecord = PlayerPrefs.GetString(VIP_RECEIPT_RECORD_NAME, string.Empty);
        if (hasVIPRecord.Equals(string.Empty))
        {
            Debug.Log("IAPConnection  CheckSubscriptionReceipt  do not have record.");
            subscriptionValid = false;
            return;
        }
        
        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(hasVIPRecord);

            Debug.Log("IAPConnection  CheckSubscriptionReceipt  Receipt is valid. Contents.");

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }

            UserManager.GetInstance().AdDisabled = true;

            AdBannerManager.GetInstance().DisableAd();
            MyUIRoot.GetInstance().ResetGameEnginePos();

            subscriptionValid = true;
        }
        catch (IAPSecurityException)
        {
            Debug.Log("IAPConnection  CheckSubscriptionReceipt  Receipt is invalid.");
            Debug.Log("Invalid receipt, not unlocking content");

            subscriptionValid = false;

            PlayerPrefs.SetString(VIP_RECEIPT_RECORD_NAME, string.Empty);
            PlayerPrefs.Save();

            UserManager.GetInstance().AdDisabled = false;

            AdBannerManager.GetInstance().EnableAd();
            MyUIRoot.GetInstance().ResetGameEnginePos();
        }
        
    }

    public bool CheckSubscription()
    {
        return subscriptionValid;
    }

    #endregion

    #region Interface

    public static IAPConnection GetInstance()
    {
        if (_instance == null)
        {
            _instance = new IAPConnection();
        }

        return _instance;
    }

    public string GetFURL()
    {
        return string.Empty;
    }

    public string GetFSourceApp()
    {
        return string.Empty;
    }

    public void ReadProductInfo()
    {
        
    }

    public bool NetworkActive()
    {     
        return true;
    }

    public void Buy2000Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_2000Coins";
        controller.InitiatePurchase("JO_2000Coins");
    }

    public void Buy5000Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_5000Coins";
        controller.InitiatePurchase("JO_5000Coins");
    }

    public void Buy12000Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_12000Coins";
        controller.InitiatePurchase("JO_12000Coins");
    }

    public void Buy21000Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_21000Coins";
        controller.InitiatePurchase("JO_21000Coins");
    }

    public void Buy32000Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_32000Coins";
        controller.InitiatePurchase("JO_32000Coins");
    }

    public void Buy45000Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_45000Coins";
        controller.InitiatePurchase("JO_45000Coins");
    }

    public void Buy99999Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_99999Coins";
        controller.InitiatePurchase("JO_99999Coins");
    }

    public void Buy199999Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_199999Coins";
        controller.InitiatePurchase("JO_199999Coins");
    }

    public void Buy399999Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_399999Coins";
        controller.InitiatePurchase("JO_399999Coins");
    }

    public void Buy599999Corns()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_599999Coins";
        controller.InitiatePurchase("JO_599999Coins");
    }

    public void Buy2Minutes()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_2Min1";
        controller.InitiatePurchase("JO_2Min1");
    }

    public void Buy5Minutes()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_5Min";
        controller.InitiatePurchase("JO_5Min");
    }

    public void BuyPackage1()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_Pack1";
        controller.InitiatePurchase("JO_Pack1");
    }

    public void BuyPackage2()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_Pack2";
        controller.InitiatePurchase("JO_Pack2");
    }

    public void BuyDisableAD()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_RemoveAD";
        controller.InitiatePurchase("JO_RemoveAD");
    }

    public void BuyVIPSubscription()
    {
        if (controller == null)
        {
            MessageWindow.GetInstance().ShowWarning("Not available now. Please try later.");
            return;
        }

        Purchasing = true;
        purchaseId = "JO_Vip";
        controller.InitiatePurchase("JO_Vip");
    }

    private static System.Action<bool> initRestoreCallback;
    public void RestorePurchaseEx()
    {
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
            if (result)
            {
                
            }
        });
    }

    private static System.Action<bool> restoreCallback;

    public bool Purchasing
    {
        get
        {
            return _purchasing;
        }

        set
        {
            _purchasing = value;
        }
    }

    #endregion
}
