namespace Unity.Services.Core.Environments.Internal
{
    /// <summary>
    /// The environment the services run in, by name; Environments implements it.
    /// </summary>
    public interface IEnvironments
    {
        string Current { get; }
    }
}
