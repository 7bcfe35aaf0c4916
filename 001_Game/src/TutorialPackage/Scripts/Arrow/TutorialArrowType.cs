/*
 * Tutorial arrow kinds: None at zero, or Any.
 */
namespace TutorialPackage.Scripts.Arrow
{
    public enum TutorialArrowType
    {
        None = 0,
        Any = 1
    }
}
