/*
 * Pooled item contract with Inject, taking a return-to-pool handler, and a parameterless Return.
 */
namespace GeneralPackage.Scripts.Common.ToolTips
{
    public interface IObjectPoolItem<T>
    {
        void Inject(IReturnToObjectPool<T> returnToObjectPool);
        void Return();
    }
}
