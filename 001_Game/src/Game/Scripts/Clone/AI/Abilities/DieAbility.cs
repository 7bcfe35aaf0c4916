/*
 * Death step that reports itself never available or playing; when Play is called, it runs each of
 * the data's instructions once, in list order.
 */
using GeneralPackage.Scripts.Controllers;

namespace Game.Scripts.Clone.AI.Abilities
{
    public class DieAbility : Ability
    {
        private DieAbilityData _data;

        public DieAbility(DieAbilityData data)
        {
            _data = data;
        }
        
        public override bool IsAvailable()
        {
            return false;
        }

        public override bool IsPlay()
        {
            return false;
        }

        public override void Play()
        {
            foreach (AbilityInstruction instruction in _data.Instructions)
            {
                instruction.Play();
            }
        }

        /// <summary>
        /// Nothing to advance per frame: all its work is done in Play.
        /// </summary>
        public override void DoUpdate(float delta)
        {
            
        }
    }
}
