/*
 * Drives the quest panel, showing the progress text and mini-quest pips. When a mini-quest
 * finishes, it shows a collect button and starts an auto-click timer; on collection, it plays an
 * effect and re-shows the panel. Init follows QuestsController's current quest, and SetContent
 * subscribes to that quest view's mini-quest events. _isDuringComplete marks the phase between a
 * mini-quest finishing and its reward being handled, and Update uses it to gate the progress bar.
 * The auto-click timer is ticked in Update, and when it runs out the reward is collected with the
 * AutoClick type.
 */
using System.Collections;
using Coffee.UIExtensions;
using Game.Scripts.Controllers;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Common.Utils;
using GeneralPackage.Scripts.UI;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    public class QuestUI : ActivateView, IPostInit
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
        [SerializeField] private ToolTip _adsNotReadyToolTip;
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

        /// <summary>
        /// The collect button is hooked here; following the quest waits for Init.
        /// </summary>
        protected override void OnInit()
        {
            _completeMiniQuestButton.onClick.AddListener(OnCompleteMiniQuestButtonClick);
        }

        /// <summary>
        /// Shows the current quest once the quests run, and each next quest as it starts.
        /// </summary>
        public void Init()
        {
            QuestsController.Instance.OnComplete += OnQuestStarted;
            OnQuestStarted();
        }

        /// <summary>
        /// The current quest from its present progress; a quest that runs no mini-quest (ended in an
        /// earlier run) hides the panel.
        /// </summary>
        private void OnQuestStarted()
        {
            Quest quest = QuestsController.Instance.Quest;

            if (quest.NeedCount == 0)
            {
                SetActive(false);
                return;
            }

            SetContent(quest);
            // This resets the collect phase and redraws the pips, text, button and reward first,
            // so the check below can switch back into the collect phase.
            OnMiniQuestUpdated();

            // A mini-quest that is already finished but uncollected enters the collect phase
            // straight away.
            if (quest.CanCollectRewardMiniQuest())
                OnMiniQuestCompleted();
        }

        public void SetContent(IQuestView questView)
        {
            _questView = questView;
            _miniQuestsProgressUI.SetContent(_questView);

            // A fully complete quest leaves the panel inactive, but Show still runs.
            SetActive(!_questView.IsComplete());
            Show();
            
            _questView.OnMiniQuestUpdated += UpdateQuestText;
            _questView.OnMiniQuestCompleted += OnMiniQuestCompleted;
            // Two handlers run on collection in subscription order. OnMiniQuestUpdated first
            // clears _isDuringComplete, then OnMiniQuestCollectReward sets it again and starts the
            // coroutine.
            _questView.OnMiniQuestCollectReward += OnMiniQuestUpdated;
            _questView.OnMiniQuestCollectReward += OnMiniQuestCollectReward;
        }
        
        private void Update()
        {
            // Only the auto-click timer is ticked here; it is created in OnMiniQuestCompleted.
            _waitCompleteMiniQuestButtonClick?.OnUpdate();

            // With no quest view yet, ?. gives null, which is not equal to false, so nothing is
            // drawn before SetContent.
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
            // For example, NeedCount 10 with Count() at 4 shows "4/10".
            int count = _questView.NeedCount;
            int currentCount = _questView.Count();
            
            _text.text = $"{currentCount}/{count}";
        }

        private void OnMiniQuestCompleted()
        {
            _isDuringComplete = true;
            UpdateButtonView(true);
            TryShowToolTip();
            _waitCompleteMiniQuestButtonClick?.Stop();
            // Each completion replaces the timer with a fresh one of _timeAutoClick seconds. When
            // it runs out, OnWaitButtonClickEnd takes the same path as a collection event.
            _waitCompleteMiniQuestButtonClick = new WaitTimeLogic(_timeAutoClick, OnWaitButtonClickEnd);
        }

        private void OnMiniQuestCollectReward()
        {
            _isDuringComplete = true;
            // Stopping the timer here keeps it from starting a second collection while the
            // coroutine runs.
            _waitCompleteMiniQuestButtonClick?.Stop();
            
            StartCoroutine(CompleteMiniQuestCoroutine());
        }

        /// <summary>
        /// Collects the reward if it is still uncollected, plays the effect, waits in
        /// real time (ignoring timescale) through the hide animation and win text, then re-shows
        /// the panel with fresh data.
        /// </summary>
        public IEnumerator CompleteMiniQuestCoroutine()
        {
            // The reward may already have been taken by a click or a video. This check keeps it
            // from being collected twice, and the rest of the coroutine still plays.
            if (_questView.CanCollectRewardMiniQuest())
            {
                _questView.CollectRewardMiniQuest(MiniQuestGiveRewardType.AutoClick);
            }
            
            _adsNotReadyToolTip.Hide();
                PlayCompleteMiniQuestEffect();
            // The total wait is _hideAnimStateTime plus _winTextTime in real seconds. For example,
            // 0.5 + 1.5 gives 2 s, even while timeScale is 0.
            yield return new WaitForSecondsRealtime(_hideAnimStateTime);
            yield return new WaitForSecondsRealtime(_winTextTime);
            
            Hide();

            // Waiting one frame lets the hide take effect before the view update and Show run.
            yield return null;
            OnMiniQuestUpdated();
            Show();
        }

        private void OnCompleteMiniQuestButtonClick()
        {
            _questView.CollectRewardMiniQuest(MiniQuestGiveRewardType.Click);
        }

        private void OnRewardVideoComplete()
        {
            _questView.CollectRewardMiniQuest(MiniQuestGiveRewardType.RewardedVideo);
        }

        private void UpdateButtonView(bool withAnimation)
        {
            if (_isDuringComplete)
            {
                // While a reward waits, the button, prompt, progress bar and tooltip anchor are
                // all shown.
                bool isActive = true;
                _completeMiniQuestButton.gameObject.SetActive(isActive);
                SetActivePrompt(isActive);
                _adsNotReadyToolTipDummy.gameObject.SetActive(isActive);
                _rewardItemCell.Show();
            }
            else
            {
                // Outside the collect phase, the prompt, bar and reward preview stay on, while the
                // button and tooltip anchor are hidden.
                SetActivePrompt(true);
                _rewardItemCell.Show();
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
            _completeMiniQuestButtonView.ScaleUpAndDown();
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
            // Only the first item of the current reward is shown; once every reward is collected
            // there is none.
            if (_questView.GetCurrentRewardData() is { } rewardData)
                _rewardItemCell.Init(rewardData.Items[0]);
        }

        private void TryShowToolTip()
        {
                if (!AdsRewardedLogic.IsRewardedVideoReady)
                {
                // The ads-not-ready tooltip is only shown when no rewarded video is available.
                _adsNotReadyToolTip.Show(GeneralSettings.Instance.AdsNotReadyToolTipText, _adsNotReadyToolTipDummy.position);
            }
        }
        
        private void UpdateAutoClickProgressBar()
        {
            // With no auto-click timer the bar reads empty; otherwise it shows the fraction of the
            // timer's time that has passed.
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
                // The prompt turns on only once its timer's progress reaches 1 or more.
                _completeMiniQuestButtonPrompt.SetActive(_waitShowCompleteMiniQuestButtonPrompt.GetProgressByTime() >= 1);
            }
        }

        private void OnWaitButtonClickEnd()
        {
            // The timer is stopped before the collection starts, so it cannot end a second time.
            _waitCompleteMiniQuestButtonClick.Stop();
            OnMiniQuestCollectReward();
        }

        private void OnWaitShowButtonPromptEnd()
        {
            _waitShowCompleteMiniQuestButtonPrompt.Stop();
        }

        private void OnDestroy()
        {
            // ?. skips each removal when no quest view was ever set.
            _questView?.OnMiniQuestUpdated -= UpdateQuestText;
            _questView?.OnMiniQuestCompleted -= OnMiniQuestCompleted;
            _questView?.OnMiniQuestCollectReward -= OnMiniQuestUpdated;
            _questView?.OnMiniQuestCollectReward -= OnMiniQuestCollectReward;
        }
    }
}
