/*
 * Five run modes with implicit values, from Auto at 0 through Heat at 4.
 */
using Newtonsoft.Json;

namespace model
{
    public enum RunMode
    {
        Auto, Cool, Fan, Dry, Heat
    }
}
