/*
 * Keeps one PassiveIncomeLogic for each configured item asset and drives them all every frame. The
 * logics are built from the serialized list on the first Init. Callers add income rate through
 * AddIncomePerSecond and read the boosted rate back with GetCurrentIncomePerSecond. Each logic's
 * collection event is passed on through the controller's own OnIncomeCollected.
 */
using System;
using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    public class PassiveIncomeController : Singleton<PassiveIncomeController>
    {
        [SerializeField] private List<PassiveIncomeData> _passiveIncomeDatas;
        
        private Dictionary<ItemAsset, PassiveIncomeLogic> _passiveIncomeLogics;
    
        public Action<ItemAsset> OnIncomeCollected;
        
        private bool _isInit;

        public void Init()
        {
            // Init runs only once. With no serialized list it returns before the dictionary is
            // created and leaves _isInit false, so a later call tries again.
            if (_isInit || _passiveIncomeDatas == null)
                return;

            _passiveIncomeLogics = new Dictionary<ItemAsset, PassiveIncomeLogic>();

            foreach (PassiveIncomeData passiveIncomeData in _passiveIncomeDatas)
            {
                PassiveIncomeLogic passiveIncomeLogic = new PassiveIncomeLogic(passiveIncomeData);
                passiveIncomeLogic.OnIncomeCollected += NotifyOnIncomeCollected;
                
                // Each item asset may appear only once in the list, because a second entry with
                // the same asset makes Dictionary.Add throw.
                _passiveIncomeLogics.Add(passiveIncomeData.ItemAsset, passiveIncomeLogic);
            }
            
            _isInit = true;
        }

        public void AddIncomePerSecond(ItemInstance addIncomePerSecond)
        {
            // Calling Init here lets income be added before any explicit Init. Assets that are not
            // in the configuration are ignored.
            Init();
            
            if (!_passiveIncomeLogics.ContainsKey(addIncomePerSecond.ItemAsset))
                return;
            
            _passiveIncomeLogics[addIncomePerSecond.ItemAsset].AddIncomePerSecond(addIncomePerSecond.Count);
        }

        private void Update()
        {
            foreach (KeyValuePair<ItemAsset, PassiveIncomeLogic> passiveIncomeLogic in _passiveIncomeLogics)
            {
                passiveIncomeLogic.Value.DoUpdate(Time.deltaTime);
            }
        }
        
        public void ForceShowIncomeTrigger(ItemAsset itemAsset)
        {
            if (!_passiveIncomeLogics.ContainsKey(itemAsset))
                return;
            
            _passiveIncomeLogics[itemAsset].ForceShowIncomeTrigger();
        }
        
        public double GetCurrentIncomePerSecond(ItemAsset itemAsset)
        {
            // Unknown assets report 0. Known ones report the rate after the logic's collect
            // multiplier, not the raw sum that was added.
            return _passiveIncomeLogics.ContainsKey(itemAsset) 
                ? _passiveIncomeLogics[itemAsset].CurrentIncomePerSecond
                : 0;
        }

        private void NotifyOnIncomeCollected(ItemAsset itemAsset)
        {
            OnIncomeCollected?.Invoke(itemAsset);
        }

        private void OnDestroy()
        {
            if(_passiveIncomeLogics == null)
                return;
            
            foreach (KeyValuePair<ItemAsset, PassiveIncomeLogic> passiveIncomeLogic in _passiveIncomeLogics)
            {
                // Detaches each logic's handlers from its timers and player checker.
                passiveIncomeLogic.Value.OnDestroy();
            }
        }
    }
}
