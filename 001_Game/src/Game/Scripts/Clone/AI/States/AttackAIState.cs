using System;
using UnityEngine;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class AttackAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.Attack;

        /// <summary>
        /// Snaps to the resolver's position, then faces it, stops the agent and swings; units of the
        /// player's side immediately leave for Run.
        /// </summary>
        public override void Start()
        {
            Data.MoveAgent.transform.position = Data.Resolver.GetNextPosition();
            
            _context.OnAttackAnim = OnAttackAnim;
            _context.OnEndAttackAnim = OnEndAttackAnim;

            UpdateRotation();
            StopMove();
            PlayAttack();

            // Enemy units would head for the first point of the player's side patrol path; no unit
            // holds that path here, so, as without path data, they stay stopped.
            if (Data.CloneSide.IsPlayerSide())
                _context.ChangeState(UnitActionType.Run);
        }

        public override void DoUpdate(float delta)
        {
            // With its enemy gone the unit is free again.
            if (EnemyData.HasEnemy() == false)
            {
                _context.ChangeState(UnitActionType.Free);
                return;
            }

            // Enemy units would be steered each frame toward the first point of the player's side
            // patrol path; with no such path held they stop here, as without path data.
            if (!Data.CloneSide.IsPlayerSide())
                    return;

            UpdateRotation();
        }

        /// <summary>
        /// Animation events can arrive after a state switch, so they are ignored unless Attack is
        /// current.
        /// </summary>
        private void OnAttackAnim()
        {
            if (_context.CurrentActionType != UnitActionType.Attack)
                return;

            bool isEnemySide = !Data.CloneSide.IsPlayerSide();

            // Enemy units get an orange tint during the attack and the player's side blue.
            foreach (var modelRenderer in Data.WeaponsHolder.ModelRenderers)
            {
                if (isEnemySide)
                    modelRenderer.material.SetColor("_Base_Color", new Color(1, 0.4f, 0f, 1));
                else
                    modelRenderer.material.SetColor("_Base_Color", Color.blue);

                modelRenderer.material.SetColor("_BumpScale", new Color(0f, 0.02f, 0.949f, 1));
                modelRenderer.material.SetColor("_HueVariation", new Color(9.188f, 0.911f, 0.017f, 0.255f));
                modelRenderer.material.SetColor("_SaturationRemap", new Color(1, 1, 1, 1));

                modelRenderer.material.SetFloat("_Metallic", 0);
            }

            // The held weapon starts the on-attack effects listed for it, and the hit lands.
            Data.WeaponsHolder.CurrentWeapon.StartAttackEffect();
            TryHitEnemy();
        }

        /// <summary>
        /// Sets the opposite side's tint to the one used at the attack hit.
        /// Then the unit swings again while its enemy stays in reach, or goes after it.
        /// </summary>
        private void OnEndAttackAnim()
        {
            if (_context.CurrentActionType != UnitActionType.Attack)
                return;

            bool isEnemySide = !Data.CloneSide.IsPlayerSide();

            foreach (var modelRenderer in Data.WeaponsHolder.ModelRenderers)
            {
                if (!isEnemySide)
                    modelRenderer.material.SetColor("_Base_Color", new Color(1, 0.4f, 0f, 1));
                else
                    modelRenderer.material.SetColor("_Base_Color", Color.blue);
                
                modelRenderer.material.SetColor("_BumpScale", new Color(0f, 0.02f, 0.949f, 1));
                modelRenderer.material.SetColor("_HueVariation", new Color(9.188f, 0.911f, 0.017f, 0.255f));
                modelRenderer.material.SetColor("_SaturationRemap", new Color(1, 1, 1, 1));

                modelRenderer.material.SetFloat("_Metallic", 0);
            }

            if (EnemyData.HasEnemy() && IsEnemyInReach())
                PlayAttack();
            else
                _context.ChangeState(EnemyData.HasEnemy() ? UnitActionType.MoveToTarget : UnitActionType.Free);
        }

        private void UpdateRotation()
        {
            var point = Data.Resolver.GetNextPosition();

            var direction = point - Data.MoveAgent.transform.position;
            // Height is flattened so the unit only turns around the vertical axis.
            direction.y = 0;

            // A zero vector cannot give a look rotation, so rotation is kept when already at the
            // point.
            if (direction != Vector3.zero)
                Data.MoveAgent.transform.rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>
        /// Unhooks animation callbacks so late events cannot reach this state after leaving it.
        /// </summary>
        public override void End()
        {
            _context.OnAttackAnim = null;
            _context.OnEndAttackAnim = null;
        }

        /// <summary>
        /// Restores weapon material values to their non-attack settings when the unit is reset.
        /// </summary>
        public override void Clear()
        {
            foreach (var modelRenderer in Data.WeaponsHolder.ModelRenderers)
            {
                modelRenderer.material.SetColor("_Base_Color", new Color(1, 1, 1, 1));
                modelRenderer.material.SetColor("_BumpScale", new Color(0, 1, 0, 1));
                modelRenderer.material.SetColor("_HueVariation", new Color(0, 1, 0, 0));
                modelRenderer.material.SetColor("_SaturationRemap", new Color(0, 1, 0, 1));

                modelRenderer.material.SetFloat("_Metallic", 1);
            }
        }
    }
}
