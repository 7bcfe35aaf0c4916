/*
 * Gives one call that applies the SetZero(false) extension to the tutorial finger's transform,
 * reached through the singleton.
 */
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using MapManagerPackage.Scripts.Common;
using UnityEngine;

public class ShowMoveTutorialUI : Singleton<ShowMoveTutorialUI>
{
    [SerializeField] private GameObject tutorialFinger;


    public void HideTutorialFinger() => tutorialFinger.transform.SetZero(false);
}
