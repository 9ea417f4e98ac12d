/*
 * Interface edit states with implicit values, from Nothing 0 to Delete 3.
 */
using util;

namespace model
{
    /// <summary>
    /// 界面编辑状态
    /// </summary>
    public enum EditStatusEnum
    {
        Nothing,
        Add,
        Modify,
        Delete
    }
}
