/*
 * Declares two tween range modes, FromTo as 0 and To as 1.
 */
namespace DentedPixel.LTEditor
{
    public enum LeanTweenBetween
    {
        FromTo,
        To,
    }
}
