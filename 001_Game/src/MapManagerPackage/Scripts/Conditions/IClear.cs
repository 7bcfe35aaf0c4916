/*
 * Contract for any object that offers a parameterless Clear method.
 */
using MapManagerPackage.Scripts.Conditions;

namespace MapManagerPackage.Scripts.Conditions
{
    public interface IClear
    {
        void Clear();
    }
}
