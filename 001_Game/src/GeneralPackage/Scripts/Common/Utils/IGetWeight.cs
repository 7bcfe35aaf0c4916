/*
 * Exposes a float weight through a read-only property.
 */
namespace GeneralPackage.Scripts.Common.Utils
{
    public interface IGetWeight
    {
        float GetWeight { get; }
    }
}
