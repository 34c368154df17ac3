namespace ZenmeNia.Fake
{
    public enum TallenorAudioID
    {
        None,
        Button_Click_01,
    }

    public enum TallenorLanguage
    {
        English,
        ChineseSimplified,
        Japanese,
        Korean,
        ChineseTraditional,
        Russia,
        French,
        Italien,
        German,
        Spanish,
        Portuguese,
    }

    /// <summary>
    /// The order differs from Game.TallenorRoleBoneID: here Root is 1 and there Head is 1. Casting
    /// the int between them therefore turns Head into Root.
    /// </summary>
    public enum TallenorRoleBoneID
    {
        None,
        Root,
        Head,
        Body,
    }

    public enum TallenorRoleRendererID
    {
        None,
        Head,
        Body,
        Eyelash,
        EyeBall,
        EyeBrow,
    }

    public enum TallenorSceneID
    {
        None,
        CoverPage,
        Map,
    }

    /// <summary>
    /// From 3 on, these differ from Game.TallenorStoreID, where 3 is SPA rather than HairSalon.
    /// </summary>
    public enum TallenorStoreID
    {
        None = -1,
        FullVersion,
        AllItems,
        NoAds,
        HairSalon,
        Eclaire,
        Spa,
        RMoney,
        CoverShoot,
        Contest,
    }

    public enum TallenorUIButtonID
    {
        None,
        Fake_Back,
        Fake_Ok,
        Common_Back,
        Popup_Close,
    }
}
