// Stand-in for the system's operation log: the log cannot be had here. Each entry is written as
// one line through System.Diagnostics.Trace.

using System;
using System.Diagnostics;

namespace ASM970.Lib.OperationLog
{
    public class clsCtrlOpeLog
    {
        public class Srh
        {
            /// <summary>
            /// Event search
            /// </summary>
            public class DVREvent
            {
                public enum OpeType { Search }

                public static void Write(OpeType type, bool flag)
                {
                    clsCtrlOpeLog.Write("Srh.DVREvent", type, flag);
                }
            }

            /// <summary>
            /// Alarm log search
            /// </summary>
            public class AlmLog
            {
                public enum OpeType { Search }

                public static void Write(OpeType type, bool flag)
                {
                    clsCtrlOpeLog.Write("Srh.AlmLog", type, flag);
                }
            }
        }

        private static void Write(string log, object type, bool flag)
        {
            Trace.WriteLine(String.Format("{0:yyyy/MM/dd HH:mm:ss} {1} {2} {3}", DateTime.Now, log, type, flag));
        }
    }
}
