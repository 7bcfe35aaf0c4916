/*
 * Three purchase outcomes, None, Complete and Failed, numbered zero to two.
 */
namespace GeneralPackage.Scripts.Common.Purchases
{
    public enum PurchaseStatus
    {
        None = 0,
        Complete = 1,
        Failed = 2
    }
}
