using System;
using System.Globalization;

namespace ASM970.Lib.Common
{
    /// <summary>
    /// One segment of a recorder's backup history: which recorder, main or backup, recorded over
    /// which span. The times are UTC.
    /// </summary>
    public struct RedundantHistory
    {
        public short sUnitID;
        /// <summary>
        /// 0 is the main recorder, any other value the backup.
        /// </summary>
        public short sRecType;
        public Int32 sID;
        public DateTime startTime;
        public DateTime endTime;
        public string mainIPA;
        public short mainPort;
        public string mainUser;
        public string mainPasswd;
        public string backupIPA;
        public short backupPort;
        public string backupUser;
        public string backupPasswd;

        /// <summary>
        /// The times are yyyyMMddHHmmss strings in UTC. A string that does not parse throws.
        /// </summary>
        public RedundantHistory(short unitID, short recType, Int32 id, string strStartTime, string strEndTime,
            string mainIPA, short mainPort, string mainUser, string mainPasswd,
            string backupIPA, short backupPort, string backupUser, string backupPasswd)
        {
            this.sUnitID = unitID;
            this.sRecType = recType;
            this.sID = id;
            this.startTime = ParseUtc(strStartTime);
            this.endTime = ParseUtc(strEndTime);
            this.mainIPA = mainIPA;
            this.mainPort = mainPort;
            this.mainUser = mainUser;
            this.mainPasswd = mainPasswd;
            this.backupIPA = backupIPA;
            this.backupPort = backupPort;
            this.backupUser = backupUser;
            this.backupPasswd = backupPasswd;
        }

        private static DateTime ParseUtc(string value)
        {
            return DateTime.ParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }
    }
}
