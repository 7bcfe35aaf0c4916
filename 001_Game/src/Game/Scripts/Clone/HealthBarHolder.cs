/*
 * Wraps a health bar and refreshes it from hit point sources handed in at construction. Both
 * update methods remove the bar once current hit points reach zero or below. Otherwise they pass
 * the current and maximum values to the bar, reading the sources anew on every call.
 */
using GeneralPackage.Scripts.UI.ResourceCounter;

namespace Game.Scripts.Clone
{
    public class HealthBarHolder
    {
        #region Private Fields

        private HealthBar _healthBar;

        private bool _isCloneHealthBar;
        private bool _isBossHealthBar;

        private IGetCurrentHp _getCurrentHp;
        private IGetMaxHp _getMaxHp;

        #endregion
        
        #region Public Properties

        public HealthBar HealthBar => _healthBar;

        #endregion
        
        #region Constructors

        /// <summary>
        /// The bar shows the hit points read from the two sources; a unit's health is both.
        /// </summary>
        public HealthBarHolder(HealthBar healthBar, IGetCurrentHp getCurrentHp, IGetMaxHp getMaxHp, bool isCloneHealthBar, bool isBossHealthBar)
        {
            // Keeps references rather than values, so later hit point or buff changes show at the
            // next update.
            _healthBar = healthBar;
            _getCurrentHp = getCurrentHp;
            _getMaxHp = getMaxHp;
            _isCloneHealthBar = isCloneHealthBar;
            _isBossHealthBar = isBossHealthBar;
        }

        #endregion

        #region Other

        public void UpdateEnemyHealthBar()
        {
            // Zero counts as dead, matching Health.HasHp, so the bar goes away on the killing hit.
            if (_getCurrentHp.CurrentHp <= 0)
            {
                _healthBar.DestroyHealthBar();
            }
            else
            {
                _healthBar.OnValueUpdated(_getCurrentHp.CurrentHp, _getMaxHp.MaxHp);
            }
        }

        /// <summary>
        /// Health calls this after each change, once it has checked that the holder and its bar are
        /// present.
        /// </summary>
        public void UpdateHealthBar()
        {
            if (_getCurrentHp.CurrentHp <= 0)
            {
                _healthBar.DestroyHealthBar();
            }
            else
            {
                _healthBar.OnValueUpdated(_getCurrentHp.CurrentHp, _getMaxHp.MaxHp);
            }
        }

        #endregion
    }
}
