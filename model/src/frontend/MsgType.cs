/*
 * Message kinds with implicit values, from message 0 to error 3.
 */
namespace frontend
{
    public enum MsgType
    {
        message,
        notify,
        warning,
        error
    }
}
