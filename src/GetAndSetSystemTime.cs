/*
 * Returns the current time in UTC as a DateTime and leaves any formatting to callers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class GetAndSetSystemTime
    {
        public static DateTime GetCurrentSystemDateAndTimeFormatted() { return DateTime.UtcNow; }
    }
}
