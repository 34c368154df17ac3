using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A role's animator and the controller it plays.
    /// </summary>
    public class TallenorRoleAnimation : MonoBehaviour
    {
        public Animator animator;

        public void SetAnimatorController(string pResName)
        {
            animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(pResName);
        }
    }
}
