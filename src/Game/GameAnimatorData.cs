/*
 * Shared static animation entries, each holding only an animator state name.
 */
namespace Game
{
    /// <summary>
    /// The named character animations the scenes play.
    /// </summary>
    public class GameAnimatorData
    {
        /// <summary>
        /// CCCharacterAnimation.Play hands animName to the animator, so each string must match a
        /// state in its controller.
        /// </summary>
        public static CCAnimationData Face_standby = new CCAnimationData ("face_standby");
        public static CCAnimationData Face_happylook = new CCAnimationData ("face_happylook");
        public static CCAnimationData Face_nod = new CCAnimationData ("face_nod");
        public static CCAnimationData Face_sing = new CCAnimationData ("face_sing");
    }
}
