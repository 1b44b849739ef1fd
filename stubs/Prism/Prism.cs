// Stand-in for Prism (Prism.Core and Prism.Wpf), which is not served here. It holds only the
// types and members that 008 and 010 use; the region manager and the container are handed in by
// the host application at run time.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public class PubSubEvent
    {
    }

    public class PubSubEvent<TPayload>
    {
    }
}

namespace Prism.Regions
{
    public class NavigationParameters : Dictionary<string, object>
    {
    }

    public interface IRegion
    {
        void RequestNavigate(string target);

        void RequestNavigate(string target, NavigationParameters navigationParameters);
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterForNavigation(Type type, string name);
    }
}
