namespace ASM970.Lib.Common
{
    /// <summary>
    /// An alarm to search for, with the unit it belongs to.
    /// </summary>
    public class globalAlarmid
    {
        public string alarmid;
        public int unit_id;
    }
}
