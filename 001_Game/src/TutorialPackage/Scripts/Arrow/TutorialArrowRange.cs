/*
 * Tutorial arrow range choices, with None at zero as default.
 */
namespace TutorialPackage.Scripts.Arrow
{
    public enum TutorialArrowRange
    {
        None = 0,
        Default = 1,
        Long = 2
    }
}
