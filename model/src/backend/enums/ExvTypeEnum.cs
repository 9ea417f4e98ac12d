/*
 * Values are implicit, 0 to 4, so reordering renumbers members.
 */
namespace backend.enums
{
    public enum ExvTypeEnum {

        _480P,
        _3000P,
        _2000P,
        _480P反相,
        _3700P

    }
}
