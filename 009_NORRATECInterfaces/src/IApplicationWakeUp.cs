/*
 * A single hook, OnWakeUp, with no arguments or result.
 */
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces
{
    public interface IApplicationWakeUp
    {
        void OnWakeUp();
    }
}
