/*
 * Lets a type report one double value through GetLeftViewValue.
 */
namespace GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts
{
    public interface IGetLeftViewValue
    {
        double GetLeftViewValue();
    }
}
