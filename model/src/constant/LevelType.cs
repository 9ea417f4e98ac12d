/*
 * Two levels: advanced is 0 and developer is 1.
 */
namespace constant
{
    public enum LevelType
    {
        advanced = 0,
        developer = 1,
    }
}
