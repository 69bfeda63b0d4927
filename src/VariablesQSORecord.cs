/*
 * One logged contact, every value a public field, which NetworkLogging reads and writes by
 * reflection as one tag per field.
 */
namespace ZalleDor
{
    /// <summary>
    /// One contact of the log: one field per column of tblContacts.
    /// </summary>
    public class VariablesQSORecord
    {
        /// <summary>
        /// Tags are named after these fields, so renaming or adding a field changes the network
        /// messages, and a peer without a field reads its value as empty or fails on a missing
        /// number.
        /// </summary>
        public int fldPrimaryKey;
        public double fldPoints;
        public string fldARCI, fldAge, fldBand, fldCQZone, fldCall, fldCategory;
        public string fldCheck, fldClass, fldComments, fldComputerName, fldContestID, fldContinent;
        public string fldCountryDXCC, fldCountryWorked, fldCountyR, fldCountyS, fldDateStr, fldFists;
        public string fldFrequency, fldFuture1, fldFuture2, fldGridR, fldGridS, fldIARUZone;
        public string fldIOTA, fldITUZone, fldInitials, fldLightHouse, fldMode, fldModeContest;
        public string fldNameR, fldNameS, fldOperator, fldOther1, fldOther2, fldOther3;
        public string fldOther4, fldOther5, fldOther6, fldOther7, fldOther8, fldPower;
        public string fldPrecedence, fldPrefix, fldPropMode, fldQSLConfByR, fldQSLConfByS, fldQSLR;
        public string fldQSLS, fldQTHGroup, fldRstR, fldRstS, fldSPC, fldSPCNum;
        public string fldSatName, fldSection, fldSerialNoR, fldSerialNoS, fldState, fldStation;
        public string fldTenTen, fldTimeOffStr, fldTimeOnStr, fldTransmitterID;
    }
}
