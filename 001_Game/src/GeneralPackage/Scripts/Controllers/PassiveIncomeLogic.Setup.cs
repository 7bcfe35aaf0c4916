using System;
using System.Globalization;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;

namespace GeneralPackage.Scripts.Controllers
{
    public partial class PassiveIncomeLogic
    {
        /// <summary>
        /// Reads the saved state of the data's item and sets up the two timers: the add-income
        /// tick and the delay before the collect trigger shows.
        /// </summary>
        public PassiveIncomeLogic(PassiveIncomeData data)
        {
            _data = data;
            _state = SaveManager.GameState.PassiveIncomeState.TryGetOrCreateNew(data.ItemAsset.Id);

            var settings = GeneralSettings.Instance;

            _addIncomeLogic = new WaitTimeLogic(settings.AddPassiveIncomeInterval);
            _addIncomeLogic.OnComplete += AddIncome;

            _showTriggerObjectLogic = new WaitTimeLogic(settings.ShowPassiveIncomeInterval);
            _showTriggerObjectLogic.OnComplete += ShowIncomeTrigger;

            _startBaseInfoLogic = new StartBaseInfoLogic();
            _startBaseInfoLogic.OnComplete += CollectIncome;
            Init();

            // The player stepping on the income point collects it.
            if (_data.PlayerChecker != null)
                _data.PlayerChecker.OnPlayerEnter += _startBaseInfoLogic.TryStart;

            UpdateText();
        }

        /// <summary>
        /// The point's text shows the whole count stored since the last collection.
        /// </summary>
        private void UpdateText()
        {
            if (_data.Text != null)
                _data.Text.text = Math.Floor(_state.LastResourceHolderCount).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prepares the collect tip with the data's icon; it can start (collect) while the trigger is shown.
        /// </summary>
        private void Init()
        {
            _startBaseInfoLogic.Init(new BaseInfoData
            {
                Icon = _data.BaseInfoIcon,
                CanShow = () => _state.IsShowIncomeTrigger
            });
        }

        /// <summary>
        /// The level follows how full the holder is against MaxTime seconds of the raw rate: under
        /// a third is One, under two thirds Two, otherwise Three.
        /// </summary>
        private void UpdateCollectMultiplierType()
        {
            double capacity = _currentIncomePerSecond * _data.MaxTime;
            double fill = capacity > 0 ? _state.LastResourceHolderCount / capacity : 0;

            _state.CollectMultiplierType = fill < 1d / 3 ? CollectMultiplierType.One
                : fill < 2d / 3 ? CollectMultiplierType.Two
                : CollectMultiplierType.Three;
        }
    }
}
