// Stand-in for StrangeIoC namespaces the game imports but barely uses (context, implicit binding, commands, event dispatcher).
using System;

namespace strange.extensions.context.api
{
    public interface IContext
    {
    }
}

namespace strange.extensions.implicitBind
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ImplementsAttribute : Attribute
    {
    }
}

namespace strange.extensions.command.impl
{
    public abstract class Command
    {
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class TmEvent
    {
    }
}
