/// <summary>
/// Initialization, purchase and verification each answer through a bool callback.
/// </summary>
public interface IPaymentGateway
{
	void Initialize(System.Action<bool> callback);
	void Purchase(string productId, System.Action<bool> callback);
	void VerifyPurchase(string item, System.Action<bool> callback);
	void Destroy();
}
