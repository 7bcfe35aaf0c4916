/*
 * Contract for anything that can be given a sprite as its icon.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.UI
{
    public interface ISetIcon
    {
        void SetIcon(Sprite sprite);
    }
}
