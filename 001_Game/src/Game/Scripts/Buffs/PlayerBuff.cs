
namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Never finishes by itself; only a forced end removes it.
    /// </summary>
    public class PlayerBuff : Buff
    {
        private PlayerBuffAsset _playerBuffAsset;
        
        public static System.Action OnEnded;

        public override bool IsFinished => false;
        
        public override void Activate()
        {
            PlayerController.Instance.HealthHandlers += HealthHandler;
            // Overwrites any previous modifier; Deactivate sets it to null rather than restoring.
            PlayerController.Instance.DamageModifier = _playerBuffAsset.AddDamagePercent;

            PremiumParameter premiumParameter = PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Health);
            premiumParameter.TemporaryHandler.Add(nameof(PlayerBuffAsset.AddMaxHpPercent), new ValueAdder(OperationType.Increase, _playerBuffAsset.AddMaxHpPercent));
        }

        public override void Deactivate()
        {
            // Skipped when the player is gone, leaving the health modifier registered.
            if (PlayerController.Instance == null)
                return;

            PremiumParameter premiumParameter = PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Health);
            premiumParameter.TemporaryHandler.Remove(nameof(PlayerBuffAsset.AddMaxHpPercent));

            PlayerController.Instance.HealthHandlers -= HealthHandler;
            PlayerController.Instance.DamageModifier = null;
        }

        /// <summary>
        /// Mirrors player health into the buff state.
        /// </summary>
        private void HealthHandler(float value)
        {
            State.ChangeHp(value);
        }
    }
}
