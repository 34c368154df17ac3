namespace ZenmeNia
{
    /// <summary>
    /// Lock states of the dress items (daily-bonus dress rewards are bought through it).
    /// </summary>
    public class TallenorDressStateModel : TallenorLockableStateModel<TallenorDressStateData>
    {
    }
}
