/*
 * Base for scene buildings whose completion is decided by their BuildingAsset. On Awake it
 * prepares the subclass and the asset, then subscribes to BuyManager's building-bought event. Init
 * later initializes the asset, runs the OnInit hook and checks for completion at once. Every
 * purchase event repeats that check. On completion the OnBuildingComplete hook runs before the
 * placement effect plays, and destruction removes the subscription through Clear.
 */
using Game.Scripts.Controllers;
using GeneralPackage.Items.Scripts.PickUpItems;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public abstract class AbstractBuilding : MonoBehaviour, IPostInit
    {
        [SerializeField] private BuildingAsset _asset;
        [SerializeField] private bool _isBuildByDefault;
        [SerializeField] private ParticleSystem _placeBuildingEffect;
        protected abstract void Prepare();

        public BuildingAsset Asset => _asset;

        private void Awake()
        {
            PostInit();
        }

        public void Init()
        {
            _asset.Init();
            OnInit();
            TryCompleteBuilding(_asset);
        }

        protected virtual void OnInit()
        {
            
        }
        
        private void PostInit()
        {
            Prepare();
            _asset.Prepare();
            BuyManager.OnBuyBuilding += TryCompleteBuilding;
        }

        /// <summary>
        /// Every purchase raises this in every subscribed building. The event's asset is not
        /// compared; each building asks only its own asset whether it completes.
        /// </summary>
        private void TryCompleteBuilding(BuildingAsset buildingAsset)
        {
            if (_asset.TryCompleteBuilding() == false)
            {
                return;
            }
            
            CompleteBuilding();
        }
        
        protected virtual void CompleteBuilding()
        {
            OnBuildingComplete();
            _placeBuildingEffect.Play();
        }
        
        protected virtual void OnBuildingComplete()
        {
            
        }
        
        private void OnDestroy()
        {
            Clear();
        }
        
        /// <summary>
        /// Overrides should call the base, or the building stays subscribed after it is destroyed.
        /// </summary>
        protected virtual void Clear()
        {
            BuyManager.OnBuyBuilding -= TryCompleteBuilding;
        }
    }
}
