/*
 * Follows the tutorial on a fresh game's screen: the welcome text, an arrow and joystick hand
 * toward the target, the income step, then the fight text. After that IsTutorial is false and a
 * relaunch shows no tutorial. The second test also drives step objects directly. It sets their
 * private fields with Host.Set and counts OnEnd to prove that each step ends only on its own
 * trigger.
 */
using System.Collections.Generic;
using Game.Scripts.Buildings;
using GeneralPackage;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using Start;
using Tutorial;
using TutorialPackage.Scripts.Arrow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        [Fact]
        public void ANewPlayerIsWelcomedSentToTheTargetAndTheEndedTutorialDoesNotComeBack()
        {
            // The welcome step shows text and a close button but no arrow yet.
            var device = Launch.NewGame();
            var welcome = device.Execute("look");
            Assert.Contains($"text TutorialText: {Scenes.TutorialWelcomeText}", welcome);
            Assert.Contains("button TutorialCloseButton", welcome);
            Assert.DoesNotContain("arrow at", welcome);

            device.Execute("tap TutorialCloseButton");
            var goToTarget = device.Execute("look");
            Assert.DoesNotContain("TutorialText", goToTarget);
            // After closing, the arrow points at (1, 0, 0) and the joystick hand shows.
            Assert.Contains("arrow at (1.0, 0.0, 0.0)", goToTarget);
            Assert.Contains("hand JoystickHand", goToTarget);

            // At the target the arrow turns to the income point, where the step ends as the income is collected.
            device.Execute("hold 1 0 1.5");
            Assert.Contains("arrow at", device.Execute("look"));
            Assert.DoesNotContain("TutorialText", device.Execute("look"));
            device.Execute("hold 0 -1 1");
            var fight = device.Execute("look");
            Assert.Contains($"text TutorialText: {Scenes.TutorialFightText}", fight);
            Assert.DoesNotContain("arrow at", fight);
            Assert.DoesNotContain("hand JoystickHand", fight);
            // IsTutorial is still true while the fight text is up; only closing that text finishes
            // the tutorial.
            Assert.True(SaveManager.GameState.TutorialState.IsTutorial);

            device.Execute("tap TutorialCloseButton");
            Assert.DoesNotContain("TutorialText", device.Execute("look"));
            Assert.False(SaveManager.GameState.TutorialState.IsTutorial);

            device = Launch.Again();
            // Moving to the target again after a relaunch must bring back neither text nor arrow.
            device.Execute("hold 1 0 1.5");
            var again = device.Execute("look");
            Assert.DoesNotContain("Tutorial", again);
            Assert.DoesNotContain("arrow at", again);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void EachStepEndsOnlyOnWhatItWaitsFor()
        {
            var device = Launch.NewGame();
            device.Execute("tap TutorialCloseButton");
            // Moving the other way does not reach the target, so the hand stays.
            device.Execute("hold -1 0 1");
            Assert.Contains("hand JoystickHand", device.Execute("look"));
            // Reaching the target alone must not show the fight text; it appears only after the
            // income move.
            device.Execute("hold 1 0 2.5");
            Assert.DoesNotContain(Scenes.TutorialFightText, device.Execute("look"));
            device.Execute("hold 0 -1 1");
            Assert.Contains(Scenes.TutorialFightText, device.Execute("look"));

            var arrow = Object.FindObjectOfType<TutorialArrow>(true);
            var target = Object.FindObjectOfType<GoToTarget>();
            var ended = 0;
            // Started wires a step the way a running tutorial would. The nested Host.Set returns
            // the step, so two private fields are set in one expression. Prepare, OnEnd counting,
            // Start and one Update then run in that order.
            T Started<T>(T step, string field, object value) where T : TutorialStep
            {
                Host.Set(Host.Set(step, "_goToTarget", target), field, value);
                step.Prepare(arrow);
                step.OnEnd += () => ended++;
                step.Start();
                step.Update();
                return step;
            }

            var income = PassiveIncomeController.Instance;
            // The income step shows the arrow and must ignore gems. The first coin collection ends
            // it, and a second must not count again, leaving ended at 1.
            Started(new GetPassiveIncomeTutorialStep(), "_itemAsset", GeneralSettings.Instance.CoinAsset);
            Assert.True(arrow.gameObject.activeSelf);
            income.OnIncomeCollected?.Invoke(GeneralSettings.Instance.GemAsset);
            Assert.Equal(0, ended);
            income.OnIncomeCollected?.Invoke(GeneralSettings.Instance.CoinAsset);
            income.OnIncomeCollected?.Invoke(GeneralSettings.Instance.CoinAsset);
            Assert.Equal(1, ended);
            Assert.False(arrow.gameObject.activeSelf);

            // The teleport step waits for the Arena destination. A Base destination leaves the
            // count at 1, and Arena ends the step only once over two updates.
            var teleport = Started(new TeleportTutorialStep(), "_destinationType", TeleportDestinationType.Arena);
            var player = Object.FindObjectOfType<Player>().Data;
            player.SetTeleportDestinationType(TeleportDestinationType.Base);
            teleport.Update();
            Assert.Equal(1, ended);
            player.SetTeleportDestinationType(TeleportDestinationType.Arena);
            teleport.Update();
            teleport.Update();
            Assert.Equal(2, ended);
            Assert.Empty(Host.Errors);
        }
    }
}
