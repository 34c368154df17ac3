using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A role's animator and the controller it plays.
    /// </summary>
    public class TallenorRoleAnimation : MonoBehaviour
    {
        public Animator animator;

        /// <summary>
        /// Off, the role's controller stops switching between its idle poses by itself, so a scene
        /// can drive every state.
        /// </summary>
        public void SetAutoSwithEnable(bool pEnable)
        {
            animator.SetBool("AutoSwitch", pEnable);
        }

        public void SetAnimatorController(string pResName)
        {
            animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(pResName);
        }
    }
}
