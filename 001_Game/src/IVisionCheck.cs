/// <summary>
/// Callbacks for a ConeVision entering or leaving, plus a visibility query.
/// </summary>
public interface IVisionCheck
{
    public void OnVisionEnter(ConeVision v);
    public void OnVisionLeave(ConeVision v);
    public bool IsVisible(ConeVision v);
}
