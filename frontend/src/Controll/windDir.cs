/*
 * Defines two wind directions with explicit values, upDown 0 and leftRight 1.
 */
namespace Controll
{
    public enum windDir { upDown = 0, leftRight = 1 }
}
