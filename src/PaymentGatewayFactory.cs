/*
 * Maps a payment method to a gateway. Only GOOGLE_MARKET builds one; any other method, IOS
 * included, returns null.
 */
using UnityEngine;

public class PaymentGatewayFactory 
{
	public enum PaymentMethod
	{
		IOS,
		GOOGLE_MARKET
	}
	
	public static IPaymentGateway CreatePaymentGateway( PaymentMethod method )
	{
		switch (method) {
		case PaymentMethod.GOOGLE_MARKET:
			return new GooglePaymentGateway(ItemMallManager.marketKey, ItemMallManager.skus);
		}
		return null;
	}
}
