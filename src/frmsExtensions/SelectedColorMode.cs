/*
 * Names the kind of color chosen: nothing, an ACI color, or true color.
 */
namespace frmsExtensions
{
    public enum SelectedColorMode
    {
        Nothing = 0,
        ACI = 1,
        TrueColor = 2
    }
}
