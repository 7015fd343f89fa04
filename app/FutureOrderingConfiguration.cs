using System;
using BusinessLogic.Interfaces.FutureOrdering;

namespace NORRATEC.Start
{
    /// <summary>
    /// Orders placed ahead: pickup every 15 minutes, from 15 minutes after now (or opening) until
    /// 15 minutes before closing, at most 12 hours ahead.
    /// </summary>
    public sealed class FutureOrderingConfiguration : IFutureOrderingConfiguration
    {
        public TimeSpan OrderingTimeDuration => TimeSpan.FromHours(12);

        public TimeSpan EndBuffer => TimeSpan.FromMinutes(15);

        public TimeSpan StartBuffer => TimeSpan.FromMinutes(15);

        public int Interval => 15;
    }
}
