using System.Collections.Generic;
using Tutorial;
using Tutorial.UI;
using TutorialPackage.Scripts.Arrow;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The tutorial a new player plays: its window, the arrow and the hand, the place to walk to and its sequence.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Where the tutorial sends the player first: to the right of the start.</summary>
        public static readonly Vector3 TutorialTargetPosition = new Vector3(5, 0, 0);

        public const string TutorialWelcomeText = "Welcome to the arena! Walk with the joystick to where the arrow points.";
        public const string TutorialFightText = "Well done! Beat the rival leader to win coins.";

        static partial void BuildTutorial(MapScene map)
        {
            var controller = Child<TutorialController>("TutorialController", map.Controllers);
            var arrow = BuildTutorialArrow(map.Level);
            Host.Set(controller, "_tutorialArrow", arrow);

            BuildTutorialWindow();
            var hand = Child<TutorialHandUI>("JoystickHand", map.Gameplay);
            Host.Set(hand, "_tutorialHandType", TutorialHandType.LEFT_BOTTOM_CLICK);
            Child<Image>("JoystickHandImage", hand.transform).sprite = new Sprite();

            var target = Child<GoToTarget>("TutorialTarget", map.Level);
            target.transform.position = TutorialTargetPosition;
            var checker = target.gameObject.AddComponent<PlayerChecker>();
            var area = target.gameObject.AddComponent<BoxCollider>();
            area.isTrigger = true;
            area.size = new Vector3(2, 2, 2);
            Host.Set(target, "_playerChecker", checker);
            Host.Set(target, "_tutorialArrowTarget", target.transform);

            var sequence = Child<TutorialSequence>("TutorialSequence", controller.transform);
            Host.Set(sequence, "_name", "FirstSteps");
            Host.Set(sequence, "_steps", new List<TutorialStep>
            {
                TutorialStep(new DummyTutorialStep(), "Start"),
                ShowUIStep("Welcome", TutorialWelcomeText),
                GoToTargetStep("GoToTarget", target),
                IncomeTutorialStep("Income"),
                ShowUIStep("Fight", TutorialFightText),
            });
            Host.Set(controller, "_sequences", new List<TutorialSequence> { sequence });
        }

        /// <summary>The arrow from the player towards the target; it is its own view, hidden until a step points.</summary>
        private static TutorialArrow BuildTutorialArrow(Transform level)
        {
            var arrow = Child<TutorialArrow>("TutorialArrow", level);
            Host.Set(arrow, "_view", arrow.gameObject);
            Host.Set(arrow, "_moveSpeed", 60f);
            Host.Set(arrow, "_rotationSpeed", 10f);
            Host.Set(arrow, "_offsetFromPlayer", new Vector3(0, 0.5f, 0));
            Host.Set(arrow, "_offsetFromTarget", new Vector3(0, 0, 2));
            Host.Set(arrow, "_data", new TutorialArrowData
            {
                DefaultChangeOffsetDistance = 3, LongChangeOffsetDistance = 6,
                DefaultStartOffset = new Vector3(0, -0.5f, 0), NearStartOffset = new Vector3(0, 2, 0),
            });
            arrow.gameObject.SetActive(false);
            return arrow;
        }

        /// <summary>The tutorial's window on its own canvas, over every mode: a text, a picture and its close button.</summary>
        private static void BuildTutorialWindow()
        {
            var canvas = Root<Canvas>("TutorialCanvas");
            var window = Child<UITutorialWindow>("TutorialWindow", canvas.transform);
            Host.Set(window, "_closeBtn", Button("TutorialCloseButton", window.transform));
            Host.Set(window, "_text", Text("TutorialText", window.transform));
            Host.Set(window, "_image", Child<Image>("TutorialImage", window.transform));
            Host.Set(canvas.gameObject.AddComponent<UITutorialControler>(), "_uiTutorialWindow", window);
        }

        private static T TutorialStep<T>(T step, string name) where T : TutorialStep => Host.Set(step, "_name", name);

        /// <summary>A step that points the arrow and the joystick's hand at the target and ends when the player is there.</summary>
        private static GoToTargetTutorialStep GoToTargetStep(string name, GoToTarget target)
        {
            var step = TutorialStep(new GoToTargetTutorialStep(), name);
            Host.Set(step, "_goToTarget", target);
            Host.Set(step, "_tutorialArrowType", TutorialArrowType.Any);
            Host.Set(step, "_tutorialArrowRange", TutorialArrowRange.Default);
            Host.Set(step, "IsCompleteByNearObject", true);
            return Host.Set(step, "_tutorialHandType", TutorialHandType.LEFT_BOTTOM_CLICK);
        }

        private static ShowUITutorialStep ShowUIStep(string name, string text) =>
            Host.Set(Host.Set(TutorialStep(new ShowUITutorialStep(), name), "_text", text), "_sprite", new Sprite());
    }
}
