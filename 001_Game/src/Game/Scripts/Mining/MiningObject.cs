using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI.ResourceCounter;
using UnityEngine;

namespace Game.Scripts.Mining
{
    /// <summary>
    /// Implements the position interfaces so AI units can target and approach it like any other
    /// target.
    /// </summary>
    public class MiningObject : MonoBehaviour, IPositionHolder, IGetPosition, IGetAttackPosition, ISetPosition
    {
        [SerializeField] private ItemAsset            _itemAsset;
        [SerializeField] private float                _maxHp;
        [SerializeField] private Transform            _resourceCounterPoint;
        [SerializeField] private Transform            _healthBarPoint;
        [SerializeField] private Collider             _collider;
        [SerializeField] private ReflectDamageData    _reflectDamageData;
        [SerializeField] private bool                 _isGiveResourcesByDamage = false;
        /// <summary>
        /// Double, so large counts keep whole-number precision far beyond the range float holds
        /// exactly.
        /// </summary>
        [SerializeField] private double               _dieResourceCount;
        
        private MiningData                            _data;
        private Transform                             _transform;
        private ResourceCounter                       _resourceCounter;
        private ItemInstance                          _dieResourceItem;
        private bool                                  _isForceHide;

        /// <summary>
        /// The mining objects active in the scene, for attacks that search them.
        /// </summary>
        private static readonly List<MiningObject> _miningObjects = new List<MiningObject>();

        public MiningData Data => _data;

        public static IReadOnlyList<MiningObject> MiningObjects => _miningObjects;

        /// <summary>
        /// The object's reach on the ground, from the collider's horizontal extent.
        /// </summary>
        public float Radius => Mathf.Max(_collider.bounds.extents.x, _collider.bounds.extents.z);

        public Transform GetTransform => _transform;

        /// <summary>
        /// Returns Vector3.zero whatever the object's transform, so distance checks against it
        /// measure from the world origin.
        /// </summary>
        public Vector3 GetPosition() => Vector3.zero;
        public ItemInstance DieResourceCount { get => _dieResourceItem; private set => _dieResourceItem = value; }

        public void Init()
        {
        }

        private void OnEnable()
        {
            _miningObjects.Add(this);
        }

        private void OnDisable()
        {
            _miningObjects.Remove(this);
        }

        public void StartRespawn(float delay, float newHp)
        {
        }

        private IEnumerator RespawnWithDelay(float delay)
        {
            return null;
        }

        private void Respawn()
        {
        }

        private void UpdateVisibility(bool isActive)
        {
        }

        public void ForceHide()
        {
            
        }

        private void OnGetDamage(ITargetData from, float damage)
        {
            
        }

        private void OnDie(ITargetData from)
        {
            
        }

        private void GiveResources(double resourceCount)
        {
            
        }

        private void OnDestroy()
        {
            
        }

        /// <summary>
        /// Returns Vector3.zero, a zero-length vector, so anything normalising it gets no usable
        /// direction.
        /// </summary>
        public Vector3 GetForward() => Vector3.zero;

        public void SetPosition(Vector3 position)
        {
        }

        /// <summary>
        /// The from argument is ignored; every attacker gets the same point.
        /// </summary>
        public Vector3 GetAttackPosition(Vector3 from) => Vector3.zero;
    }
}
