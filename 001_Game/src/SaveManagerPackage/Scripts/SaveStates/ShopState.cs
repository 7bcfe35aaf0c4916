/*
 * Saved shop state, which holds only the chest state.
 */
using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class ShopState : ISaveState
    {
        public ShopChestState ShopChestState;
    }
}
