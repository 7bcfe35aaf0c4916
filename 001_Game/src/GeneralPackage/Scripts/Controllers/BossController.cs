/*
 * Keeps one boss alive at a time. Init waits a second after an effect, then asks BossSpawner for a
 * random boss under this transform and hooks up its health events. Damage passes the current
 * health on through BossUpdated. Death raises the static OnBossDie, spawns an effect at the boss
 * and starts a coroutine that dissolves, hides and replaces it. The dissolve works on the
 * renderers found when the boss is created, so each new boss replaces them.
 */
using System;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using Game.Scripts.FlightItems;
using GeneralPackage.Scripts.Common.Singleton;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Coroutine_;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace GeneralPackage.Scripts.Controllers
{
    public class BossController : Singleton<BossController>
    {
        private const string DissolveValueField = "_DissolveValue";
        
        private static readonly int DissolveValue = Shader.PropertyToID(DissolveValueField);
        /// <summary>
        /// Receives the boss's current hit points after every hit, not the damage dealt.
        /// </summary>
        public Action<float> BossUpdated;
        public static Action OnBossDie;
        public UnitData BossData => _bossData;
        /// <summary>
        /// False before the first boss is created.
        /// </summary>
        public bool HasBoss => _bossData != null;
        public string BossName => _bossName;
        
        private UnitData _bossData;
        private string _bossName;
        private List<Renderer> _bossRenderers;

        public void Init()
        {
            CoroutineController.Start(SpawnFirstBossCoroutine());
        }

        private IEnumerator SpawnFirstBossCoroutine()
        {
            PoolController.Instance.Spawn(PoolObjectTyping.FXOnBossDie);
            yield return new WaitForSeconds(1f);

            TryCreateBoss();
        }

        private void TryCreateBoss()
        {
            if (!BossSpawner.TryCreateRandomBoss(transform, out _bossData))
            {
                return;
            }
            // If the boss root has a HierarchyMaterialControl, its renderers replace the list of
            // child renderers.
            _bossRenderers = BossData.CenterPoint.GetComponentsInChildren<Renderer>().ToList_NonAlloc();
            var hierarchyBossRenderers = BossData.CenterPoint.GetComponent<HierarchyMaterialControl>();
            if (hierarchyBossRenderers != null)
            {
                _bossRenderers = new List<Renderer>(hierarchyBossRenderers.Renderers);
            }

            // Resets the dissolve to 0 so a new boss appears whole; the death coroutine raises it
            // toward 1.
            DissolveBoss(0f);


            // Handlers are added for each new boss; its health lets go of them at death, so a reused
            // boss object holds them once.
            _bossData.Health.OnGetDamage += OnGetDamage;
            _bossData.Health.OnDie += OnDie;

            // The boss root must carry a BossName component.
            _bossName = BossData.CenterPoint.GetComponent<BossName>().NameOfBoss;
        }

        private void OnGetDamage(ITargetData from, float damage)
        {
            BossUpdated?.Invoke(_bossData.Health.CurrentHp);
        }

        /// <summary>
        /// The effect uses the position before the boss is hidden.
        /// </summary>
        private void OnDie(ITargetData targetData)
        {
            OnBossDie?.Invoke();

            PoolController.Instance.Spawn(PoolObjectTyping.FXOnBossDie).transform.position = BossData.CenterPoint.position;
            
            CoroutineController.Start(ChangeBossCoroutine());
            Debug.Log("BOSOOSS DIE");
        }
        
        
        private IEnumerator ChangeBossCoroutine()
        {
            var time = 0f;
            // The value grows by 0.01 per frame, not per second, so the dissolve takes about 100
            // frames whatever the frame rate (near 1.7 s at 60 fps).
            while (time < 1f)
            {
                time += 0.01f;
                DissolveBoss(time);
                yield return null;
            }
            yield return new WaitForSeconds(1f);
            
            
            // The dead boss is hidden, not destroyed; TryCreateBoss then overwrites _bossData and
            // _bossRenderers.
            _bossData.CenterPoint.gameObject.SetActive(false);
            TryCreateBoss();
        }

        private void DissolveBoss(float dissolveValue)
        {
            if (_bossRenderers == null)
            {
                return;
            }

            foreach (var r in _bossRenderers)
            {
                foreach (var m  in r.materials)
                {
                    // Only materials named "SkinMat1 (Instance)" get the dissolve value; other
                    // materials on the same renderer keep theirs.
                    if (m.name != "SkinMat1 (Instance)")
                    {
                        continue;
                    }
                    
                    m.SetFloat(DissolveValueField, dissolveValue);
                }
            }
        }
        
        
        private void OnDestroy()
        {
            if (_bossData is {Health: not null})
            {
                _bossData.Health.OnGetDamage -= OnGetDamage;
            }

            // OnBossDie is static and outlives this object, so its subscribers are dropped here.
            OnBossDie = null;
        }
    }
}
