/*
 * Default trial-run kind: 0 is simple and 1 is detailed. Each is keyed TestDefaultStatus_ plus its
 * value.
 */
using util;

namespace model
{
    public enum TestDefaultStatusEnum
    {
        [LocalDescription(ResourceKey = "TestDefaultStatus_0")]
        简易试运行 = 0,
        [LocalDescription(ResourceKey = "TestDefaultStatus_1")]
        详细试运行 = 1,
    }
}
