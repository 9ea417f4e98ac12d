/*
 * Plain on/off state with implicit values: Off is 0 and On is 1.
 */
namespace model
{
    public enum SwitchState
    {
        Off,
        On
    }
}
