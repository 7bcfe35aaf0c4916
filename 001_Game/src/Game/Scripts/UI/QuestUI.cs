using System.Collections;
using Coffee.UIExtensions;
using Game.Scripts.Controllers;
using Game.Scripts.Game;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Utils;
using GeneralPackage.Scripts.UI;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using AnimationUtils = GeneralPackage.Scripts.UI.AnimationUtils;

namespace Game.Scripts.UI
{
    /// <summary>
    /// Shows mini-quest progress, the reward and the complete button, and auto-collects the reward
    /// when the timer runs out.
    /// </summary>
    public class QuestUI : ActivateView
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private MiniQuestsProgressUI _miniQuestsProgressUI;
        
        [Header("MiniQuest Animator")]
        [SerializeField] private Animator _miniQuestsProgressAnimator;
        [SerializeField] private string _showAnimStateName;
        [SerializeField] private float _showAnimStateTime;

        [SerializeField] private string _hideAnimStateName;
        [SerializeField] private float _hideAnimStateTime;
        
        [Header("Win Text")]
        [SerializeField] private TextMeshProUGUI _winText;
        [SerializeField] private float _winTextTime;

        [Header("CompleteMiniQuest")]
        [SerializeField] private float _timeShowCompleteMiniQuestButtonPrompt;
        [SerializeField] private float _timeAutoClick;

        [SerializeField] private RewardItemCell _rewardItemCell;
        [SerializeField] private ScaleUpObject _completeMiniQuestButtonView;
        [SerializeField] private Button _completeMiniQuestButton;
        [SerializeField] private Transform _adsNotReadyToolTipDummy;
        [SerializeField] private UIParticle _completeMiniQuestEffect;
        [SerializeField] private GameObject _completeMiniQuestButtonPrompt;
        [SerializeField] private ProgressBarUI _autoClickProgressBar;
        
        [Header("Analytics")]
        [SerializeField] private string _placement = "in_app";
        [SerializeField] private string _source = "button";
        
        private IQuestView _questView;
        private bool _isDuringComplete;

        private WaitTimeLogic _waitCompleteMiniQuestButtonClick;
        private WaitTimeLogic _waitShowCompleteMiniQuestButtonPrompt;

        public void SetContent(IQuestView questView)
        {
            _questView = questView;
            _miniQuestsProgressUI.SetContent(_questView);

            // The panel stays hidden when the whole quest is already complete, although Show is
            // still called.
            SetActive(!_questView.IsComplete());
            Show(AnimationUtils.UpScaleFadeIn);
            
            // Calling SetContent again adds duplicate handlers, because they are only removed in
            // OnDestroy.
            _questView.OnMiniQuestUpdated += UpdateQuestText;
            _questView.OnMiniQuestCompleted += OnMiniQuestCompleted;
            // Two handlers on the same collect event run in the order they were added: first the
            // view reset, which clears _isDuringComplete, then the collection, which sets it back
            // to true.
            _questView.OnMiniQuestCollectReward += OnMiniQuestUpdated;
            _questView.OnMiniQuestCollectReward += OnMiniQuestCollectReward;
        }
        
        private void Update()
        {
            // The progress bar only updates while the quest is unfinished and no completion is in
            // progress.
            if (_questView?.IsComplete() == false && !_isDuringComplete)
            {
                UpdateAutoClickProgressBar();
            }
        }

        private void OnMiniQuestUpdated()
        {
            _isDuringComplete = false;
            _waitCompleteMiniQuestButtonClick?.Stop();
            _waitShowCompleteMiniQuestButtonPrompt?.Stop();
            
            _miniQuestsProgressUI.UpdateView();
            UpdateQuestText();
            UpdateButtonView(true);
            UpdateRewardItemCell();
        }
        
        private void UpdateQuestText()
        {
            int count = _questView.NeedCount;
            int currentCount = _questView.Count();
            
            _text.text = $"{AssignFormats(currentCount)}/{AssignFormats(count)}";
        }

        private void OnMiniQuestCompleted()
        {
            _isDuringComplete = true;
            UpdateButtonView(true);
            TryShowToolTip();
            _waitCompleteMiniQuestButtonClick?.Stop();
            // Any earlier timer is stopped before a new one starts, so only one auto-claim
            // countdown runs at a time.
            _waitCompleteMiniQuestButtonClick = new WaitTimeLogic(_timeAutoClick, OnWaitButtonClickEnd);
        }

        private void OnMiniQuestCollectReward()
        {
            _isDuringComplete = true;
            _waitCompleteMiniQuestButtonClick?.Stop();
            
            StartCoroutine(CompleteMiniQuestCoroutine());
        }

        /// <summary>
        /// Collects the reward if it is still uncollected, plays the effect for the owner, waits in
        /// real time (ignoring timescale) through the hide animation and win text, then re-shows
        /// the panel with fresh data.
        /// </summary>
        public IEnumerator CompleteMiniQuestCoroutine()
        {
            if (!_questView.IsComplete())
            {
                _questView.CollectReward();
            }
            
            if (IsOwner)
            {
                TooltipsController.CloseToolTip();
                PlayCompleteMiniQuestEffect();
            }
            yield return new WaitForSecondsRealtime(     AnimationUtils.HideTime());
            yield return new WaitForSecondsRealtime(_winTextTime);
            
            Hide(AnimationUtils.DownScaleFadeOut);

            // Waiting one frame lets the hide take effect before UpdateView and Show run.
            yield return YieldPresets.WaitOneFrame;
            UpdateView();
            Show(AnimationUtils.UpScaleFadeIn);
        }

        private void OnCompleteMiniQuestButtonClick()
        {
            GameEvents.MiniQuest.Complete();
            // Without a cashback booster, index 0 is used; BackRewards must contain at least
            // RewardIndex plus one entries.
            var miniQuestCashbackIndex = SaveStateStorage.Instance.Boosters.MiniQuestCashback.TryGet()?.State
                .RewardIndex ?? 0;
            var progressionSessionController = ProgressionSessionController.TryGetInstance();
            // TryGetInstance may return null, and the result is dereferenced here without a check.
            progressionSessionController.ProgressionMatchDataController.MatchState
                .SaveReward(_questView.GetCurrentMergedQuest().BackRewards[miniQuestCashbackIndex]);
        }

        private void OnRewardVideoComplete()
        {
            LastApplicationData.Instance.AddRespectToLife(PlayerLifeRepairType.WatchVideoSpeedUp15Sec);

            OnCompleteMiniQuestButtonClick();
        }

        private void UpdateButtonView(bool withAnimation)
        {
            if (_isDuringComplete)
            {
                bool isActive = IsOwner && true;
                _completeMiniQuestButton.gameObject.SetActive(isActive);
                SetActivePrompt(isActive);
                _adsNotReadyToolTipDummy.gameObject.SetActive(isActive);
                _rewardItemCell.UpdateView(_isDuringComplete);
            }
            else
            {
                SetActivePrompt(IsOwner);
                _rewardItemCell.UpdateView(_isDuringComplete);
                _rewardItemCell.gameObject.SetActive(true);
                _completeMiniQuestButton.gameObject.SetActive(false);
                _adsNotReadyToolTipDummy.gameObject.SetActive(false);
            }
        }

        private void SetActivePrompt(bool isActive)
        {
            _completeMiniQuestButtonPrompt.SetActive(isActive);
            _autoClickProgressBar.gameObject.SetActive(isActive);
        }

        private void PlayCompleteMiniQuestEffect()
        {
            _completeMiniQuestButtonView.StartAnimation();
            if (_completeMiniQuestEffect.TryGetComponent(out UIParticle effect))
            {
                if (effect == null)
                {
                    return;
                }

                effect.scale = 1;
                effect.Play();
            }
        }

        private void UpdateRewardItemCell()
        {
            // Only the first main reward is shown, so MainRewards must not be empty.
            _rewardItemCell.SetView(_questView.GetCurrentMergedQuest().MainRewards[0].Cell);
        }

        private void TryShowToolTip()
        {
            if (IsOwner)
            {
                bool isActive = RewardedAdsShowController.Instance.GetRewardVideoAvailable();

                if (!isActive)
                {
                    // The resume tooltip is only shown to the owner, and only when no rewarded
                    // video is available.
                    TooltipsController.SetActiveWatchingResume(!isActive);
                }
            }
        }
        
        /// <summary>
        /// The prompt appears only after its timer reaches full progress (&gt;= 1); without a timer
        /// it stays hidden.
        /// </summary>
        private void UpdateAutoClickProgressBar()
        {
            if (_waitCompleteMiniQuestButtonClick == null)
            {
                _autoClickProgressBar.SetProgress(0);
            }
            else
            {
                _autoClickProgressBar.SetProgress(_waitCompleteMiniQuestButtonClick.GetProgressByTime());
            }
            
            if (_waitShowCompleteMiniQuestButtonPrompt == null)
            {
                _completeMiniQuestButtonPrompt.SetActive(false);
            }
            else
            {
                _completeMiniQuestButtonPrompt.SetActive(_waitShowCompleteMiniQuestButtonPrompt.GetProgressByTime() >= 1);
            }
        }

        private void OnWaitButtonClickEnd()
        {
            // The timer is stopped first so it cannot fire again while the reward is being
            // collected.
            _waitCompleteMiniQuestButtonClick.Stop();
            OnMiniQuestCollectReward();
        }

        private void OnWaitShowButtonPromptEnd()
        {
            _waitShowCompleteMiniQuestButtonPrompt.Stop();
        }

        private void OnDestroy()
        {
            _questView?.OnMiniQuestUpdated -= UpdateQuestText;
            _questView?.OnMiniQuestCompleted -= OnMiniQuestCompleted;
            _questView?.OnMiniQuestCollectReward -= OnMiniQuestUpdated;
            _questView?.OnMiniQuestCollectReward -= OnMiniQuestCollectReward;
        }
    }
}
