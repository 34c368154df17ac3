using System.Collections.Generic;

namespace ZenmeNia
{
    /// <summary>
    /// The saved lock state of a group of items: the IDs bought or unlocked for good. A subclass
    /// names the state, which is its save key.
    /// </summary>
    public abstract class TallenorLockableStateData
    {
        public List<string> purchasedItems = new List<string>();

        public abstract string GetStateName();

        public abstract TallenorLockableStateData Create();
    }
}
