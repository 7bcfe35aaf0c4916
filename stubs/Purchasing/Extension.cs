// Stand-in for Unity IAP's extension API (UnityEngine.Purchasing.Extension): the module type a ConfigurationBuilder is made with.
namespace UnityEngine.Purchasing.Extension
{
    /// <summary>A store module; the stand-in has one store, so a module only names it.</summary>
    public interface IPurchasingModule { }
}
