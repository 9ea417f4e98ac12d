/*
 * Authority levels with explicit values; all is binary 1100100, which is decimal 100.
 */
namespace constant
{
    public enum AuthorityType
    {
        user = 0,
        standard = 1,
        developer = 2,
        special = 555,  //内测
        all = 0b1100100    //100
    }

}
