namespace ZenmeNia
{
    /// <summary>
    /// The saved lock state of the dress items.
    /// </summary>
    public class TallenorDressStateData : TallenorLockableStateData
    {
        public override string GetStateName()
        {
            return "dressStateData";
        }

        public override TallenorLockableStateData Create()
        {
            return new TallenorDressStateData();
        }
    }
}
