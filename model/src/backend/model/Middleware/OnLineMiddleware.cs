/*
 * Pairs an integer address with an IDU mode that starts as 电磁阀MS.
 */
using model;

namespace backend.model.Middleware
{
    public class OnLineMiddleware
    {
        public int Address { get; set; }

        public IduModeEnum DeviceType { get; set; } = IduModeEnum.电磁阀MS;
    }
}
