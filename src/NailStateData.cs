/*
 * Lockable state data for nail items, keyed by a fixed state name; Create returns a fresh
 * instance.
 */
using ZenmeNia;

/// <summary>
/// 美妆数据
/// </summary>
public class NailStateData : TallenorLockableStateData
{
    public NailStateData() : base()
    {
    }

    public override  string GetStateName()
    {
        return "nailStateData";
    }

    public override TallenorLockableStateData Create()
    {
        return new NailStateData();
    }
}
