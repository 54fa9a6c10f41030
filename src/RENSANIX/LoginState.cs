/*
 * Two login states, Local and Server, numbered zero and one.
 */
namespace RENSANIX
{
    public enum LoginState
    {
        Local,
        Server
    }
}
