/// <summary>
/// Result codes returned by PaymentSDK.getResult; PaymentManager keeps polling while it gets
/// NORESULT.
/// </summary>
public class PaymentResultCode
{
    //支付成功
    public const int PAYMENT_SUCCESS = 1;
    //支付失败
    public const int PAYMENT_FAILED = 2;
    //支付结果未知
    public const int PAYMENT_NORESULT = -1;
}
