/*
 * Logging contract whose single method records an exception.
 */
using System;

namespace NORRATEC.Interfaces
{
    public interface ILogger
    {
        void Log(Exception ex);
    }
}
