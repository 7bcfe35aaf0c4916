/*
 * Keeps the buffs that are active now, one Buff per asset, and runs their lifetime: it adds,
 * activates, ends and looks them up for the rest of the game. Each asset writes its state to one
 * of two stores. Assets flagged IsOnCloudState use the general state held in the save, and all
 * others use a match state that Init makes fresh. Init has to run before the first Update, because
 * _buffs is only created in InitBuffs. Buffs found active in a state are queued, started on the
 * next Update, and from then on every frame ends those that have finished or expired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    public class BuffController : Singleton<BuffController>
    {
        /// <summary>
        /// Created anew on each Init, so entries from an earlier match are not carried over.
        /// </summary>
        private BuffsState _matchState;
        /// <summary>
        /// Taken from the save data, so buffs written here outlive the match.
        /// </summary>
        private BuffsState _generalState;
        /// <summary>
        /// Keyed by the asset object, so two assets that share an id are two separate keys.
        /// </summary>
        private Dictionary<BuffAsset, Buff> _buffs;
        /// <summary>
        /// The buff HUD, which hides itself as it wakes.
        /// </summary>
        private PlayerBuffUI _playerBuffUI;
        /// <summary>
        /// Saved buffs start again on the first update, once the player they act on is ready.
        /// </summary>
        private readonly List<Buff> _savedBuffs = new List<Buff>();
        
        /// <summary>
        /// Raised once for each buff ended by Update or RemoveBuff, and once in total for a call to
        /// TryEndBuffs that ends any.
        /// </summary>
        public Action OnBuffEnded;
        public Action<BuffAsset> OnBuffAdded;

        public void Init()
        {
            _matchState = new BuffsState();
            _generalState = SaveManager.GameState.GeneralBuffsState;
            _playerBuffUI = FindObjectOfType<PlayerBuffUI>(true);
            
            InitBuffs();

            // A buff bought at a building or for a video is added here, once.
            BuyManager.OnBuyPlayerBuff += OnBuyBuff;
        }

        /// <summary>
        /// Counts the bought buff and adds it.
        /// </summary>
        private void OnBuyBuff(BuffAsset buffAsset)
        {
            StatisticController.Instance.AddBuff(buffAsset);
            AddBuff(buffAsset);
        }

        /// <summary>
        /// Unsubscribes from the static buy event so it no longer calls into a destroyed
        /// controller.
        /// </summary>
        private void OnDestroy()
        {
            BuyManager.OnBuyPlayerBuff -= OnBuyBuff;
        }

        private void InitBuffs()
        {
            _buffs = new Dictionary<BuffAsset, Buff>();
            
            foreach (BuffAsset asset in ResourcesData.BuffLibrary.List)
            {
                // Picks the same store that AddBuff writes the asset to, so a buff is restored
                // from the place it was saved.
                BuffsState state = asset.IsOnCloudState ? _generalState : _matchState;

                // First throws if the state reports the id as activated but has no entry with that
                // id.
                if (state.TryGetActivatedBuffById(asset.Id, out BuffAsset _))
                    TryInitBuff(asset.Id, state.BuffsStateData.First(buffState => buffState.Id == asset.Id));
            }
        }

        private void TryInitBuff(string id, BuffState state)
        {
            // Looks the asset up again by id; if no asset matches, nothing is queued.
            BuffAsset buffAsset = ResourcesData.BuffLibrary.List.FirstOrDefault(asset => asset.Id == id);

            if (buffAsset != null)
                _savedBuffs.Add(buffAsset.CreateBuff(state));
        }

        public void AddBuff(BuffAsset buffAsset)
        {
            // The check is by asset type: while any PlayerBuffAsset is active, a second one is
            // refused and logged, even if it is a different asset.
            if (!CanAddBuff(buffAsset))
            {
                Debug.LogError($"{buffAsset.name} can't add");
                return;
            }

            BuffsState state = buffAsset.IsOnCloudState ? _generalState : _matchState;

            Buff buff;

            // If the state already lists an active buff with this id, the existing Buff object is
            // reused. It takes the new asset and its state entry is updated instead of a second
            // one being added.
            if (state.TryGetActivatedBuffById(buffAsset.Id, out var buffAssetActivated))
            {
                buff = _buffs[buffAssetActivated];
                buff.SetNewAsset(buffAsset);
                state.UpdateBuff(buff);
            }
            else
            {
                buff = buffAsset.CreateBuff();
                state.AddBuff(buff.State);
            }
            
            AddBuff(buff);
        }

        private void AddBuff(Buff buff)
        {
            // The indexer overwrites an existing key where Add would throw.
            _buffs[buff.BuffAsset] = buff;
            
            buff.Activate();
            UpdateBuffUI();
            
            OnBuffAdded?.Invoke(buff.BuffAsset);
        }

        /// <summary>
        /// The buff HUD shows the first active buff that has a HUD icon, and hides when there is none.
        /// </summary>
        private void UpdateBuffUI()
        {
            if (_playerBuffUI == null)
                return;

            Buff shown = _buffs.Values.FirstOrDefault(buff => buff.BuffAsset is IGetBuffUIIcon);

            if (shown == null)
            {
                _playerBuffUI.Hide();
                return;
            }

            _playerBuffUI.SetContent(shown.BuffAsset, (IGetBuffUIIcon)shown.BuffAsset);
            _playerBuffUI.Show();
        }

        /// <summary>
        /// Without isForce, a buff ends only once IsFinished is true or it has expired; removal happens before
        /// Deactivate so handlers see it gone.
        /// </summary>
        private bool TryEndBuff(Buff buff, bool isForce = false)
        {
            // A buff that is not in the dictionary is never ended twice, so Deactivate runs at
            // most once per activation.
            if (_buffs.ContainsKey(buff.BuffAsset) == false)
                return false;
            
            // Example: with isForce false, IsFinished false and IsExpired true, the buff is ended.
            if (isForce == false && buff.IsFinished == false && buff.IsExpired == false)
                return false;
            
            _buffs.Remove(buff.BuffAsset);
            
            buff.Deactivate();
            // The state entry is flagged, not removed, so it stays in the store.
            buff.State.Deactivated = true;
            UpdateBuffUI();

            return true;
        }

        /// <summary>
        /// Queued buffs are activated before the end check, so a restored buff that has already
        /// expired starts and ends in the same frame.
        /// </summary>
        private void Update()
        {
            foreach (Buff buff in _savedBuffs)
                AddBuff(buff);

            _savedBuffs.Clear();

            // ToList copies the values, because TryEndBuff removes entries and changing a
            // Dictionary while looping over it throws.
            foreach (Buff buff in _buffs.Values.ToList())
                if (TryEndBuff(buff))
                    NotifyOnBuffEnded();
        }

        /// <summary>
        /// Unlike Update, this raises OnBuffEnded only once, however many buffs end: three finished
        /// buffs give one call here but three in Update.
        /// </summary>
        public void TryEndBuffs()
        {
            bool hasSomeEnded = false;
            
            foreach (Buff buff in _buffs.Values.ToList())
                hasSomeEnded |= TryEndBuff(buff);

            if (hasSomeEnded)
                NotifyOnBuffEnded();
        }

        private void NotifyOnBuffEnded()
        {
            OnBuffEnded?.Invoke();
        }

        public bool CanAddBuff(BuffAsset buffAsset)
        {
            return HasBuffByType(buffAsset.GetType()) == false;
        }

        public bool HasBuffByType(Type type)
        {
            // Exact type match, so subclasses of the given type are not counted.
            return _buffs.Keys.Any(buff => buff.GetType() == type);
        }
        
        public bool HasBuffById(string id)
        {
            return _buffs.Keys.Any(buff => buff.Id == id);
        }

        public bool HasPlayerBuff()
        {
            return HasBuffByType(typeof(DroneBuff)) 
                || HasBuffByType(typeof(PlayerBuff)) 
                || HasBuffByType(typeof(PlayerWeaponBuff));
        }

        /// <summary>
        /// Forced ending, and OnBuffEnded is not raised for these buffs.
        /// </summary>
        public void EndAllPlayerBuffs()
        {
            foreach (var buff in _buffs.Values.ToList())
            {
                if (buff.GetType() == typeof(PlayerBuff) 
                    || buff.GetType() == typeof(PlayerWeaponBuff)
                    || buff.GetType() == typeof(DroneBuff))
                    TryEndBuff(buff, true);
            }
        }
        
        public bool HasDroneBuff()
        {
            return HasBuffByType(typeof(DroneBuff));
        }

        public bool HasBuff(BuffAsset buffAsset)
        {
            return _buffs.ContainsKey(buffAsset);
        }

        /// <summary>
        /// The live buff of the asset while it is active.
        /// </summary>
        public bool TryGetBuff(BuffAsset buffAsset, out Buff buff)
        {
            return _buffs.TryGetValue(buffAsset, out buff);
        }

        /// <summary>
        /// Ends the buff at once, whether or not it has finished.
        /// </summary>
        public void RemoveBuff(Buff buff)
        {
            if (TryEndBuff(buff, true))
                NotifyOnBuffEnded();
        }

        public bool TryGetActiveCloneBuffAsset(out CloneBuffAsset buffAsset)
        {
            buffAsset = null;

            if (HasBuffByType(typeof(CloneBuffAsset)) == false)
                return false;
            
            // Compares exact types in the same way as HasBuffByType, so the cast cannot fail.
            buffAsset = (CloneBuffAsset) _buffs.Keys.First(buff => buff.GetType() == typeof(CloneBuffAsset));
            return true;
        }
        
        public bool TryGetCurrentBuffReloadTime(BuffAsset buffAsset, out long reloadTime)
        {
            // The asset must be active, because the dictionary indexer throws KeyNotFoundException
            // if it is not.
            return _buffs[buffAsset].State.ReloadTime.TryGetTimestamp(out reloadTime);
        }
    }
}
