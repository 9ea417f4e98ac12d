/*
 * Diagram run modes with implicit values 0 to 6, with 关机 at 0.
 */
namespace model
{
    public enum SystemDiagramRunmode
    {
        关机,
        制冷,
        制热,
        主制冷,
        主制热,
        送风,
        除湿,
    }
}
