// Stands in for the Unity IAP receipt validation (namespace UnityEngine.Purchasing.Security): the validator refuses
// every receipt (throws IAPSecurityException). The tangle classes stay opaque: they hold and decode no key material.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException()
			: base("receipt refused")
		{
		}
	}

	public interface IPurchaseReceipt
	{
		string productID { get; }

		DateTime purchaseDate { get; }

		string transactionID { get; }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException();
		}
	}

	public static class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public static class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
