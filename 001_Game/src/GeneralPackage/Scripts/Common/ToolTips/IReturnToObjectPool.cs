/*
 * Contract for a pool that takes an item of type T back.
 */
namespace GeneralPackage.Scripts.Common.ToolTips
{
    public interface IReturnToObjectPool<T>
    {
        void Return(T item);
    }
}
