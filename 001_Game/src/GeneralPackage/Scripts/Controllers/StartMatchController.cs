using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.ToolTips;
using Game.Scripts.Buildings;
using System.Collections;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    public class StartMatchController : Singleton<StartMatchController>
    {
        [SerializeField] private GameObject _loadingScreenGO;
        [SerializeField] private float _loadingTime;
        [SerializeField] private float _showEnemyDelay;
        
        private bool _isShowEnemiesAfterPlayer;

        public void Prepare()
        {
            GameObject go = Instantiate(_loadingScreenGO, Instance.transform.position, Instance.transform.rotation);
            Destroy(go, 1);
        }

        public void Init()
        {
            StartCoroutine(StartMatch());
            if (_isShowEnemiesAfterPlayer)
                Invoke(nameof(ForceShowEnemies), _loadingTime);
            else
                ForceShowEnemies();
        }

        private IEnumerator StartMatch()
        {
            // Enemy spawners wait for Play mode, so none spawn during the delay.
            yield return new WaitForSeconds(_showEnemyDelay);

            ForceStartMatch();
            
            
#if UNITY_ANDROID
            AppsFlyerHook.LogUserStillPlayingEvent();
#endif
            PlayerPrefs.SetInt("SessionCountSinceLastTimeReview", PlayerPrefs.GetInt("SessionCountSinceLastTimeReview") + 1);
        }

        private void ForceStartMatch()
        {
            // Play mode shows the gameplay canvas, and the camera follows its Play target.
            GameModeManager.StartPlay();
        }

        private void ForceShowEnemies()
        {
            HardCoreMathHelper.ForEachItem(StartBaseInfoController.Instance.EnemySideDatas, (enemySideData, idx) =>
            {
                if (StartBaseInfoController.Instance.IsPlayerLeft && idx != 0 || !StartBaseInfoController.Instance.IsPlayerLeft && idx != 1)
                    return;

                ShowEnemy(enemySideData, false);
            });
        }

        private void ShowEnemy(EnemySideData data, bool withJoinText)
        {
            float duration = data.Animator.CurrentPlaying ? data.Animator.CurrentDuration : data.Animator.ShowDuration * 2;
            
            data.ForceShow(withJoinText);
            // A side shown at the match's start begins to spawn its clones.
            data.EnemySpawner.Unlock();
            
            data.Animator.SetRadialNavigateForce(1, duration);
        }

        private void ForceHideEnemies()
        {
            HardCoreMathHelper.ForEachItem(StartBaseInfoController.Instance.EnemySideDatas, (enemySideData, idx) =>
            {
                if (StartBaseInfoController.Instance.IsPlayerLeft && idx != 0 || !StartBaseInfoController.Instance.IsPlayerLeft && idx != 1)
                    return;

                float duration = enemySideData.Animator.ShowDuration;
            
                enemySideData.ForceHide();
                
                enemySideData.Animator.SetRadialNavigateForce(0, duration);
            });
        }
    }
}
