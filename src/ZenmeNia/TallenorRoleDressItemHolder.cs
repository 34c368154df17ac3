using System.Collections.Generic;

namespace ZenmeNia
{
    /// <summary>
    /// A dress item of one role: its category ("hair", "top", ...) and the suits it belongs to.
    /// </summary>
    public class TallenorRoleDressItemHolder : TallenorDressItemHolder
    {
        public string category;
        public List<string> suits = new List<string>();
    }
}
