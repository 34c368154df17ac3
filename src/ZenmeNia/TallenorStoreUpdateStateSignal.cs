using strange.extensions.signal.impl;

namespace ZenmeNia
{
    /// <summary>
    /// Sent when the store's purchases change.
    /// </summary>
    public class TallenorStoreUpdateStateSignal : Signal
    {
    }
}
