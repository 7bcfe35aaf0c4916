/*
 * Contract for anything whose text color can be set to a Color.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.UI
{
    public interface ISetTextColor
    {
        void SetTextColor(Color color);
    }
}
