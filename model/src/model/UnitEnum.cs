/*
 * Measurement system with implicit values: Metric is 0 and Imperial is 1.
 */
namespace model
{
    public enum UnitEnum {
        Metric,
        Imperial
    }
}
