/*
 * Lists two display styles, Normal as 0 and ListOnly as 1.
 */
namespace frmsExtensions
{
    public enum ShowStyle
    {
        Normal = 0,
        ListOnly = 1
    }
}
