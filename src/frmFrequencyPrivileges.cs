/*
 * Shows a fixed table of US band edges in MHz by licence class, for CW and data and for phone, on
 * 80, 40, 20, 15 and 10 meters.
 */
namespace ZalleDor
{
    //US privileges (MHz) by licence class on the contest bands
    public class frmFrequencyPrivileges : frmViewText
    {
        /// <summary>
        /// The columns line up only in a fixed-width font, as the rows are padded with spaces; a
        /// Technician row with a single range marked CW has no phone range, and 20m has no
        /// Technician row.
        /// </summary>
        public frmFrequencyPrivileges() : base(
            " Band Class       CW, data       Phone\r\n" +
            " 80m  Extra       3.500-3.600    3.600-4.000\r\n" +
            "      General     3.525-3.600    3.800-4.000\r\n" +
            "      Technician  3.525-3.600 CW\r\n" +
            " 40m  Extra       7.000-7.125    7.125-7.300\r\n" +
            "      General     7.025-7.125    7.175-7.300\r\n" +
            "      Technician  7.025-7.125 CW\r\n" +
            " 20m  Extra       14.000-14.150  14.150-14.350\r\n" +
            "      General     14.025-14.150  14.225-14.350\r\n" +
            " 15m  Extra       21.000-21.200  21.200-21.450\r\n" +
            "      General     21.025-21.200  21.275-21.450\r\n" +
            "      Technician  21.025-21.200 CW\r\n" +
            " 10m  Extra, General 28.000-28.300 28.300-29.700\r\n" +
            "      Technician  28.000-28.300  28.300-28.500\r\n", "Frequency Privileges", false) { }
    }
}
