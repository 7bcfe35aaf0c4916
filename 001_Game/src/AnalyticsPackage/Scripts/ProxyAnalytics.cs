using System;
using System.Collections.Generic;
using System.Linq;
using AmplitudeNS;
using AnalyticsPackage.Scripts;
using Common.Analytics;
using TimeProvider = Common.Ticker.TimeProvider;
using Game.Scripts.Buildings;
using UnityEngine;

namespace AnalyticsPackage.Scripts
{
    public static class ProxyAnalytics
    {
        public const string TotalCoinsCount = "TotalCoins";
        public const string TotalGemsCount = "TotalGems";
        public const string CurrentCoinsCount = "CurrentCoins";
        public const string CurrentGemsCount = "CurrentGems";
        public const string PlayerSideKills = "PlayerSideKills";
        public const string PlayerSideDeaths = "PlayerSideDeaths";
        public const string DaysSinceInstall = "Days Since Install";
        public const string LaunchCount = "LaunchCount";
        public const string LastTimeStamps = "LastTimeStamps";
        public const string RewardedViewed = "Rewarded viewed";
        public const string InterstitialViewed = "Interstitial viewed";
        public const string LastMiniQuest = "LastMiniQuest";
        public const string LastMiniQuestStarted = "LastMiniQuestStarted";
        public const string Payments = "Payments";

        public static void SendBuildingClicked(string nameBuilding, double amountSpentResources, string reason)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "interface_building_clicked", 
                new Dictionary<string, object>
                {
                    {"building_name", nameBuilding},
                    {"amount_spent_resources", amountSpentResources},
                    {"spending_reason", reason}
                }
            );
#endif
        }

        public static void TimeFunnel(int time)
        {
#if AMPLITUDE_ENABLED
			AmplitudeService.LogEvent("TimeFunnel_" + time + "sec_FINISHED");
#endif
        }

        public static void SendTutorialStep(string sequenceName, int stepId, string stepName)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "tutorial_step",
                new Dictionary<string, object>
                {
                    {"tutorial_step", stepId},
                    {"step_name", stepName},
                    {"sequenceName", sequenceName}
                }
            );
#endif

        }

        public static void SendTutorialCompleted(string sequenceName, bool isForce)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "tutorial_complete",
                new Dictionary<string, object>
                {
                    {"length", TimeProvider.Instance.AppLifetime},
                    {"sequenceName", sequenceName},
                    {"isForce", isForce}
                }
            );
#endif
        }

        public static void SendBarModeOn()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("mode_bar_on");
#endif
        }

        public static void SendScoreboardModeOn()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("mode_scoreboard_on");
#endif
        }

        public static void SendShopModeOn()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("mode_shop_on");
#endif
        }

        public static void SendSettingsModeOn()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("mode_settings_on");
#endif
        }

        public static void SendFinishModeOn()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("mode_finish_on");
#endif
        }

        public static void SendButtonClick(string buttonName)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "button_click",
                new Dictionary<string, object>
                {
                    {"button_name", buttonName}
                }
            );
#endif
        }

        public static void SendQuestCompleted(string questId, bool wasCompleted)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "quest_completed",
                new Dictionary<string, object>
                {
                    {"quest_id", questId},
                    {"was_completed", wasCompleted}
                }
            );
#endif
        }

        public static void SendMiniQuestCompleted(string questId, int number)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "miniquest_completed",
                new Dictionary<string, object>
                {
                    {"quest_id", questId},
                    {"quest_number", number}
                }
            );
#endif
        }

        public static void SendLevelComplete(int levelCount)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "level_completed",
                new Dictionary<string, object>
                {
                    {"level_id", "MainLevel"},
                    {"level_count", levelCount}
                }
            );
#endif
        }

        public static void SendMiniQuestGetReward(string questId, int number, string type)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "miniquest_get_reward",
                new Dictionary<string, object>
                {
                    {"quest_id", questId},
                    {"quest_number", number},
                    {"reward", type}
                }
            );
#endif
        }

        public static void SendObjectPurchased(string objectId, double cost)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "obj_purchase",
                new Dictionary<string, object>
                {
                    {"obj_id", objectId},
                    {"cost", cost}
                }
            );
#endif
        }

        public static void SendPlayerDeath()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("player_death");
#endif
        }

        public static void SendPlayerKill()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("player_kill");
#endif
        }

        public static void SendPlayerTeleport(TeleportDestinationType teleportDestinationType)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "player_teleport",
                new Dictionary<string, object>
                {
                    {"dest_type", teleportDestinationType.ToString()}
                }
            );
#endif
        }

        public static void SendBuyBigClone() 
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("buy_big_clone");
#endif
        }

        public static void SendBuyGunShot()
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent("buy_cannon_shot");
#endif
        }

        public static void SendBuyBuff(string id) 
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "buy_buff",
                new Dictionary<string, object>
                {
                    {"buff_id", id}
                }
            );
#endif
        }

        public static void SendGemsSpend(string itemId, double value)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "gemsSpendEvent",
                new Dictionary<string, object>
                {
                    {"itemId", itemId},
                    {"value", value}
                }
            );
#endif
        }

        public static void RewardedVideoShown(string placementName, string source, string itemId, double value)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "rewarded_video_started",
                new Dictionary<string, object>
                {
                    {"placementName", placementName},
                    {"source", source},
                    {"value", value}
                }
            );
#endif
        }

        public static void RewardedVideoComplete(string placementName, long time, string source, string itemId, double value)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "rewarded_video_completed",
                new Dictionary<string, object>
                {
                    {"placementName", placementName},
                    {"complete_time", time},
                    {"source", source},
                    {"value", value}
                }
            );
#endif
            TrySendAdsViewed(RewardedViewed);
        }

        public static void InterstitialComplete(string placementName, long time)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "interstitial_completed",
                new Dictionary<string, object>
                {
                    {"placementName", placementName},
                    {"complete_time", time}
                }
            );
#endif
            TrySendAdsViewed(InterstitialViewed);
        }



        public static void SendInterstitialCooldown(string currentTime, string serverTime, string cooldownSeconds,
            string adType, bool isTutorial)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "interstitial_cooldown",
                new Dictionary<string, object>
                {
                    {"c_time", currentTime},
                    {"s_time", serverTime},
                    {"i_time", cooldownSeconds},
                    {"ad_type", adType},
                    {"is_tutorial", isTutorial}
                }
            );
#endif
        }

        /// <summary>
        /// Appends the time of day to the view history of the given property, keeping the last five.
        /// </summary>
        private static void TrySendAdsViewed(string viewedProperty)
        {
#if AMPLITUDE_ENABLED
            var viewed = AmplitudeService.GetUserProperty<List<object>>(viewedProperty);
            if (viewed == null)
            {
                viewed = new List<object>();
                AmplitudeService.SetUserProperty(viewedProperty, viewed.Select(c => c.ToString()).ToList());
            }
            viewed.Add((DateTime.Now - DateTime.Now.Date).TotalSeconds);
            if (viewed.Count > 5)
            {
                viewed.RemoveRange(0, viewed.Count - 5);
            }
            AmplitudeService.SetUserProperty(viewedProperty, viewed.Select(c => c.ToString()).ToList());
#endif
        }

        public static void PurchaseOffered(string source, string ui_window)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "purchaseOffered",
                new Dictionary<string, object>
                {
                    {"source", source},
                    {"ui_window", ui_window}
                }
            );
#endif
        }

        public static void PurchaseClicked(string inAppId, string value, string source, string ui_window)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "purchaseClicked",
                new Dictionary<string, object>
                {
                    {"inAppId", inAppId},
                    {"value", value},
                    {"source", source},
                    {"ui_window", ui_window}
                }
            );
#endif
        }

        public static void PurchaseCompleted(PurchaseAnalyticsData purchaseAnalyticsData)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.SetUserProperty(Payments, true);
            AmplitudeService.Revenue(purchaseAnalyticsData);
#endif
        }

        public static void SubscriptionCompleted(SubscriptionAnalyticsData subscriptionAnalyticsData)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.SetUserProperty(Payments, true);
            AmplitudeService.Revenue(subscriptionAnalyticsData);
#endif
        }

        public static void DidFinishValidateReceiptByAppsflyer(bool isError, string additionalInfo)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "didFinishValidateReceiptByAppsflyer",
                new Dictionary<string, object>
                {
                    {"isError", isError},
                    {"additionalInfo", additionalInfo}
                }
            );
#endif
        }

        public static void TrySendRet1()
        {
#if AMPLITUDE_ENABLED
            if (AmplitudeService.GetUserProperty(DaysSinceInstall) == null)
            {
                AmplitudeService.SetUserProperty(DaysSinceInstall, 0);
            }
            AmplitudeService.SetUserProperty(LastTimeStamps, DateTime.Now.ToString());
            int safeValue = 0;
            int launchCount = AmplitudeService.GetUserProperty(LaunchCount, safeValue);
            AmplitudeService.SetUserProperty(LaunchCount, launchCount + 1);
            if (AmplitudeService.GetUserProperty(TotalCoinsCount) == null)
            {
                AmplitudeService.SetUserProperty(TotalCoinsCount, 0);
            }
            if (AmplitudeService.GetUserProperty(TotalGemsCount) == null)
            {
                AmplitudeService.SetUserProperty(TotalGemsCount, 0);
                AmplitudeService.SetUserProperty(Payments, false);
            }
            if (AmplitudeService.GetUserProperty(PlayerSideKills, safeValue) == 0)
            {
                AmplitudeService.SetUserProperty(PlayerSideKills, 0);
            }
            if (AmplitudeService.GetUserProperty(PlayerSideDeaths, safeValue) == 0)
            {
                AmplitudeService.SetUserProperty(PlayerSideDeaths, 0);
            }
#endif
            var savedMiniQuest = PlayerPrefs.GetString(LastMiniQuest);
            if (savedMiniQuest == string.Empty)
            {
                PlayerPrefs.SetString(LastMiniQuest, string.Empty);
            }
            savedMiniQuest = PlayerPrefs.GetString(LastMiniQuestStarted);
            if (savedMiniQuest == string.Empty)
            {
                PlayerPrefs.SetString(LastMiniQuestStarted, string.Empty);
            }
        }

        public static void RateUs(string triggered)
        {
#if AMPLITUDE_ENABLED
            AmplitudeService.LogEvent(
                "rate_us",
                new Dictionary<string, object>
                {
                    {"triggered", triggered}
                }
            );
#endif
        }
    }
}
