using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Coroutine_;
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
        /// Where the object stands.
        /// </summary>
        public Vector3 GetPosition() => _transform.position;
        public ItemInstance DieResourceItem { get => _dieResourceItem; private set => _dieResourceItem = value; }

        /// <summary>
        /// Builds the object's data, health with its reflect, and reward, and hides it until it is
        /// respawned.
        /// </summary>
        public void Init()
        {
            _transform = transform;
            var health = new Health();
            health.SetBaseMaxHp(_maxHp);
            _data = new MiningData(health, this) { CenterPoint = _transform, BuffPoint = _transform };
            // A blow on the object sends its share back to the one who struck.
            var reflectDamageLogic = gameObject.AddComponent<ReflectDamageLogic>();
            reflectDamageLogic.Init(_data, _reflectDamageData);
            health.SetReflectDamageLogic(reflectDamageLogic);
            _dieResourceItem = new ItemInstance { ItemAsset = _itemAsset, Count = _dieResourceCount };
            _resourceCounter = CloneFactory.CreateResourceCounter(_resourceCounterPoint);
            UpdateVisibility(false);
        }

        private void OnEnable()
        {
            _miningObjects.Add(this);
        }

        private void OnDisable()
        {
            _miningObjects.Remove(this);
        }

        /// <summary>
        /// The object takes the given health now and shows itself after the delay.
        /// </summary>
        public void StartRespawn(float delay, float newHp)
        {
            _data.Health.Respawn(newHp);
            CoroutineController.Start(RespawnWithDelay(delay));
        }

        private IEnumerator RespawnWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            Respawn();
        }

        /// <summary>
        /// Health lets its listeners go on a death, so they are hooked again.
        /// </summary>
        private void Respawn()
        {
            _data.Health.OnGetDamage -= OnGetDamage;
            _data.Health.OnGetDamage += OnGetDamage;
            _data.Health.OnDie -= OnDie;
            _data.Health.OnDie += OnDie;
            UpdateVisibility(true);
        }

        /// <summary>
        /// A force-hidden object stays hidden.
        /// </summary>
        private void UpdateVisibility(bool isActive)
        {
            gameObject.SetActive(isActive && !_isForceHide);
        }

        public void ForceHide()
        {
            _isForceHide = true;
            UpdateVisibility(false);
        }

        /// <summary>
        /// An object that pays by damage gives its share of the reward with each blow.
        /// </summary>
        private void OnGetDamage(ITargetData from, float damage)
        {
            if (_isGiveResourcesByDamage)
                GiveResources(_dieResourceCount * damage / _maxHp);
        }

        private void OnDie(ITargetData from)
        {
            if (!_isGiveResourcesByDamage)
                GiveResources(_dieResourceCount);

            _data.RaiseDie(from);
            GameEvents.Collected.OnAfterBlockDestroy?.Invoke();
            UpdateVisibility(false);
        }

        /// <summary>
        /// The items go to the inventory and show over the object's counter point.
        /// </summary>
        private void GiveResources(double resourceCount)
        {
            var item = new ItemInstance { ItemAsset = _itemAsset, Count = resourceCount };
            InventoryManager.AddToItem(item);
            _resourceCounter.Collect.Increase(new List<ItemInstance> { item });
        }

        private void OnDestroy()
        {
            if (_data == null)
                return;

            _data.Health.OnGetDamage -= OnGetDamage;
            _data.Health.OnDie -= OnDie;
        }

        /// <summary>
        /// Returns Vector3.zero, a zero-length vector, so anything normalising it gets no usable
        /// direction.
        /// </summary>
        public Vector3 GetForward() => Vector3.zero;

        public void SetPosition(Vector3 position)
        {
            _transform.position = position;
        }

        /// <summary>
        /// The from argument is ignored; every attacker gets the same point.
        /// </summary>
        public Vector3 GetAttackPosition(Vector3 from) => _transform.position;
    }
}
