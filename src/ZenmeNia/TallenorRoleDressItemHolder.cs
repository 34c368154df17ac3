using System.Collections.Generic;

namespace ZenmeNia
{
    /// <summary>
    /// A dress item of one role: its category ("hair", "top", ...), the suits it belongs to and how it
    /// is unlocked.
    /// </summary>
    public class TallenorRoleDressItemHolder : TallenorDressItemHolder
    {
        public string category;
        public List<string> suits = new List<string>();
        public TallenorLockType lockType;
    }
}
