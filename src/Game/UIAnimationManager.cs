/// <summary>
/// Declares interfaces that hand out animation data one item at a time, plus an animation kind
/// enum.
/// </summary>
public interface ISceneAnimationData
{
    CCAnimationData GetNextAnimData();
}

namespace Game
{
    public enum AnimationDataType
    {
        Normal,
        Load,
    }

    public interface IRelaceAnimationData
    {
        GameAnimationDataModel GetNextAnimData();
    }
}
