using UnityEngine;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;

namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Arms over ActivateTime seconds while its circle grows, then explodes when the wait ends or
    /// when it is used.
    /// </summary>
    public class Mine : MonoBehaviour
    {
        [SerializeField] private GameObject _deactivatedCircle;

        [SerializeField] private GameObject _activeCircle;

        [SerializeField] private CustomEffectData _damageEffectData;

        private MineData _data;
        private WaitTimeLogic _activateTimeLogic;
        private AllDamageUnitsInRadiusRule _damageRule;
        private MineInfo _info;

        public void Init(MineData data, MineInfo info)
        {
            _data = data;
            _info = info;
            StartActivation();
            // Radius, damage and position are taken once at Init.
            _damageRule = new AllDamageUnitsInRadiusRule(data.DamageInRadiusData, transform.position);
        }

        private void StartActivation()
        {
            // An ActivateTime of 3 set at time 10 ends at 13.
            _activateTimeLogic = new WaitTimeLogic(_data.ActivateTime, Time.time + _data.ActivateTime, Activate);
        }

        private void Update()
        {
            _activateTimeLogic?.OnUpdate();
            // Runs after the wait update and receives the current time, so the circle is still
            // rescaled on the frame the mine goes off.
            UpdateActivation(Time.time);
        }

        private void UpdateActivation(float time)
        {
            // Grows from a 2-wide disc to the trigger diameter, with y kept flat at 0.01. A
            // radius of 3 ends 6 wide.
            _activeCircle.transform.localScale = Vector3.Lerp(
                new Vector3(2, 0.01f, 2), 
                new Vector3(_data.DamageInRadiusData.Radius * 2, 0.01f, _data.DamageInRadiusData.Radius * 2),
                _activateTimeLogic.GetNormalizedTime(time)
            );
        }

        private void Activate()
        {
            _damageRule.Proceed();
            CustomEffect.Create(_damageEffectData, transform.position, out CustomEffectComponents _);
            // Deactivated rather than destroyed, so MinesEvent can still find and destroy it on
            // clear.
            gameObject.SetActive(false);
        }

        private void OnTriggerEnter(Collider other)
        {
            // Only the player counts.
            if (!other.TryGetComponent(out Player _)) return;
            // Clearing the flag first lets the unforced TryUse below explode at once.
            _info.IsOccupied = false;
            TryUse(false);
        }

        private void OnTriggerExit(Collider other)
        {
            if (!other.TryGetComponent(out Player _)) return;
            _info.IsOccupied = true;
        }

        /// <summary>
        /// A forced use explodes even while IsOccupied is set.
        /// </summary>
        public void TryUse(bool isForce)
        {
            if (_info.IsOccupied && !isForce) return;
            Activate();
        }

        /// <summary>
        /// A mine gone before it went off is used up too.
        /// </summary>
        private void OnDestroy()
        {
            if (_info != null)
                _info.IsUsed = true;
        }
    }
}
