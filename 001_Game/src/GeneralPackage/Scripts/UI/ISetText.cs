/*
 * Contract for anything that can be given a string as its text.
 */
namespace GeneralPackage.Scripts.UI
{
    public interface ISetText
    {
        void SetText(string text);
    }
}
