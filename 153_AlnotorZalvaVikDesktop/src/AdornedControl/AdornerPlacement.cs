/*
 * Enumerates two placements, Inside and Outside, for adorner positioning.
 */
namespace AdornedControl
{
    public enum AdornerPlacement
    {
        Inside,
        Outside,
    }
}
