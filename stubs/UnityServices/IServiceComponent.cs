// Stand-in for Unity Services Core: the marker interface a service component implements to be registered with the core.
namespace Unity.Services.Core.Internal
{
    /// <summary>Marks a component the services core can hand out.</summary>
    public interface IServiceComponent { }
}
