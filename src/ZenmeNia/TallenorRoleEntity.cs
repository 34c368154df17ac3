using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A role in the scene: its body, dress, animation and shadow.
    /// </summary>
    public class TallenorRoleEntity : MonoBehaviour
    {
        public TallenorRoleBody Body;
        public TallenorRoleDress Dress;
        public TallenorRoleAnimation Animation;
        public TallenorRoleShadow Shadow;
    }
}
