/*
 * Operation kinds with implicit values: None 0, Add 1, Modify 2, Delete 3.
 */
namespace backend.enums
{
    /// <summary>
    /// 操作枚举
    /// </summary>
    public enum OperationEnum
    {
        None,
        Add,
        Modify,
        Delete
    }
}
