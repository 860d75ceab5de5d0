// Stand-in for Caliburn.Micro 1.x: IEventAggregator / EventAggregator. 006's bootstrapper registers one in its
// container; no project code subscribes to it or publishes through it, so it carries no members.
namespace Caliburn.Micro
{
    /// <summary>Passes messages from publishers to subscribers.</summary>
    public interface IEventAggregator
    {
    }

    /// <summary>The event aggregator 006's bootstrapper registers.</summary>
    public class EventAggregator : IEventAggregator
    {
    }
}
