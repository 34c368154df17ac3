using System.Collections.Generic;

namespace ZenmeNia
{
    /// <summary>
    /// The game's dress configuration, read from Resources "config/dress_config".
    /// </summary>
    public class TallenorConfigHolder
    {
        public List<TallenorRoleDressHolder> roles = new List<TallenorRoleDressHolder>();

        public TallenorRoleDressHolder GetRoleDressHolder(string pRoleId)
        {
            return roles.Find(role => role.id == pRoleId);
        }
    }
}
