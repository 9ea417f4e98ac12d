/*
 * Two Idu main kinds: Ordinary is 0 and FullHeat is 1.
 */
namespace model
{
    public enum IduMainTypeEnum
    {
        Ordinary, FullHeat
    }
}
