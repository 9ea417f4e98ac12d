/*
 * Resize edges and corners are numbered from 1, so the default value 0 names no direction.
 */
namespace model
{
    public enum ResizeDirection
    {
        Left = 1,
        Right = 2,
        Top = 3,
        TopLeft = 4,
        TopRight = 5,
        Bottom = 6,
        BottomLeft = 7,
        BottomRight = 8,
    }
}
