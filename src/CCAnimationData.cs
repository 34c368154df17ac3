/// <summary>
/// One animation a character can play: the animator state name.
/// </summary>
public class CCAnimationData
{
    public string animName;

    public CCAnimationData(string pAnimName)
    {
        animName = pAnimName;
    }
}
