namespace PID_SetRasterLocation.PrisaLor
{
    using System;

    public static class Helper
    {
        private static long _LastTick;

        /// <summary>
        /// The current time in ticks, and never the same number twice in a run.
        /// </summary>
        public static long getNextTick()
        {
            _LastTick = Math.Max(DateTime.Now.Ticks, _LastTick + 1);
            return _LastTick;
        }
    }
}
