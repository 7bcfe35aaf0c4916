/// <summary>
/// Enumerates the two server zones, US and EU, as named values.
/// </summary>
public enum AmplitudeServerZone
{
    US,
    EU,
}
