/*
 * Pipe system: 0 is two-pipe and 1 is four-pipe, each keyed WindPlateType_ plus its value.
 */
using util;

namespace model
{
    /// <summary>
    /// 新风型号
    /// </summary>
    public enum WindPlateTypeEnum
    {
        [LocalDescription(ResourceKey = "WindPlateType_0")]
        两管制 = 0,
        [LocalDescription(ResourceKey = "WindPlateType_1")]
        四管制 = 1,
    }
}
