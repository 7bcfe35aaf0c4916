/*
 * Builds the match feed's kill, capture, finger-loss, boss and join messages and hands them to
 * MatchInfoUI. The player's name comes from the general save, while enemy names, the verb and
 * HasBeen come from the cached MatchState, so Init must run first. Kills flagged as the player's,
 * gun kills and joins also vibrate the device.
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    public class MatchInfoController : Singleton<MatchInfoController>
    {
        private MatchState _state;

        public void Init()
        {
            MatchState matchState = SaveManager.GameState.MatchState;
            
            // The state is captured once; later calls keep the first MatchState even if the saved
            // game state has been replaced.
            if (_state == null)
                _state = matchState;
        }

        public string GetUnderName(CloneSide side) => $"<u>{GetName(side)}</u>";

        public void ShowKillInfo(CloneSide killSide, CloneSide dieSide, 
            CloneTargetType toTargetType, List<ItemInstance> giveItems, bool isPlayer)
        {
            string killName = GetName(killSide);
            string dieName = GetName(dieSide);

            var matchInfo = new MatchInfoData();
            // Reads as the killer, the match verb, a red arrow, then the victim.
            matchInfo.SetText($"{killName} {_state.Verb} <color=red>></color> {dieName}");

            if (isPlayer)
            {
                // Only for the player is the sprite line set, with sprite 0 between the names.
                matchInfo.SetSpriteText($"{killName} <sprite=0> {dieName}");

                Handheld.Vibrate();
            }

            // Items are attached only when some were given; a null list would throw on Count.
            if (giveItems.Count != 0)
            {
                matchInfo.SetHasItems(true);
                matchInfo.SetItemInstance(giveItems);
            }

            // A point capture replaces the kill text with the capture wording; the sprite text and
            // items set above stay.
            if (toTargetType == CloneTargetType.Point)
            {
                matchInfo.SetText($"{dieName} {_state.HasBeen} captured by {killName}");
            }
            
            MatchInfoUI.Instance.AddData(matchInfo);
        }

        public void ShowGunKillInfo(CloneSide side, List<ItemInstance> giveItems)
        {
            string killName = GetName(side);
            
            var matchInfo = new MatchInfoData();
            matchInfo.SetText($"{killName} has cut off his finger");
            matchInfo.SetSpriteText($"{killName} <sprite=1>");
            // Unlike a kill, items are flagged here even for an empty list.
            matchInfo.SetHasItems(true);
            matchInfo.SetItemInstance(giveItems);
            
            Handheld.Vibrate();
            
            MatchInfoUI.Instance.AddData(matchInfo);
        }

        public void ShowAoeBossKillInfo(bool wasPlayer, int otherUnitsCount)
        {
            // Shows only "You" or "Enemy", never a side's name, followed by sprite 2 and the
            // number of other units.
            string killName = wasPlayer ? "You" : "Enemy";

            var matchInfo = new MatchInfoData();
            matchInfo.SetSpriteText($"{killName} <sprite=2> {otherUnitsCount}");

            MatchInfoUI.Instance.AddData(matchInfo);
        }

        public string GetName(CloneSide side)
        {
            // Only the player side reads the general save; every other side goes through the match
            // state.
            if (side == CloneSide.Player)
                return SaveManager.GameState.GeneralState.PlayerName;

            return _state.GetEnemyName(side);
        }
        
        public string GetBetweenNamesText(CloneTargetType cloneTargetType)
        {
            switch (cloneTargetType)
            {
                // Every target that is a unit shares the match verb; a point gets a bar, and any
                // other type gives an empty string.
                case CloneTargetType.Player:
                case CloneTargetType.Clone:
                case CloneTargetType.Random:
                    return _state.Verb;
                
                case CloneTargetType.Point:
                    return "|";
            }
            
            return "";
        }
        
        public string GetEnemyName(CloneSide side) => _state.GetEnemyName(side);

        public void ShowJoinInfo(CloneSide side)
        {
            // Looks the side up in the match state even if it is the player.
            string enemyName = GetEnemyName(side);
            
            var matchInfo = new MatchInfoData();

            matchInfo.SetText($"{enemyName} had joined");
            matchInfo.SetSpriteText($"{enemyName} <sprite=4>");
            
            Handheld.Vibrate();
            
            MatchInfoUI.Instance.AddData(matchInfo);
        }
    }
}
