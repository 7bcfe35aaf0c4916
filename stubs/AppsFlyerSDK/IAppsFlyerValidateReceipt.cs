// Stand-in for the AppsFlyer SDK: the receipt-validation callback interface a purchase listener implements (the game calls no other AppsFlyer member).
namespace AppsFlyerSDK
{
    public interface IAppsFlyerValidateReceipt
    {
        void didFinishValidateReceipt(string result);
        void didFinishValidateReceiptWithError(string error);
    }
}
