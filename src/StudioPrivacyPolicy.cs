public enum StudioPrivacyPolicy 
{
    /// <summary>
    /// Values follow declaration order, Wacky 0 to Melvinex 4; inserting shifts later ones.
    /// </summary>
    Wacky, 
    PriveNex,
    Prism,
    Ios,
    Melvinex
}
