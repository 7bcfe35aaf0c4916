
namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Never finishes by itself; only a forced end removes it.
    /// </summary>
    public class PlayerWeaponBuff : Buff
    {
        private PlayerWeaponBuffAsset _playerWeaponBuffAsset;
        
        public static System.Action OnEnded;

        public override bool IsFinished => false;
        
        public override void Activate()
        {
            Faction faction = PremiumPersonController.Instance.FractionController.Get(nameof(PlayerWeaponBuff));
            
            // Levels up only when the stored experience is below the buff level, but always sets
            // it to that level.
            bool needLvlUp = faction.TotalExperienceCurrent < _playerWeaponBuffAsset.Lvl;
            faction.TotalExperienceCurrent = _playerWeaponBuffAsset.Lvl;

            if (needLvlUp)
                PremiumPersonController.Instance.Premium.Weapon.LvlUp();

            PremiumParameter premiumParameter = PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Weapon);
            premiumParameter.TemporaryHandler.Add(nameof(PlayerWeaponBuffAsset.AddDamagePercent), new ValueAdder(OperationType.Increase, _playerWeaponBuffAsset.AddDamagePercent));
        }

        public override void Deactivate()
        {
            Faction faction = PremiumPersonController.Instance.FractionController.Get(nameof(PlayerWeaponBuff));

            // Restores experience to the base level and levels down once if the buff had raised
            // it.
            bool needLvlDown = _playerWeaponBuffAsset.Lvl > PremiumPersonController.Instance.Premium.LvlForce;
            faction.TotalExperienceCurrent = PremiumPersonController.Instance.Premium.LvlForce;

            if (needLvlDown)
                PremiumPersonController.Instance.Premium.Weapon.LvlDown();

            // The level is restored even without a player; only the damage modifier is skipped.
            if (PlayerController.Instance == null)
                return;
            
            PremiumParameter premiumParameter = PremiumPersonController.Instance.Premium.GetParameter(ParameterType.Weapon);
            premiumParameter.TemporaryHandler.Remove(nameof(PlayerWeaponBuffAsset.AddDamagePercent));
        }
    }
}
