using System;
using System.Collections;
using System.Collections.Generic;
using ASM970.Lib.Common;

namespace ASM970.control.GUI.SPanel
{
    /// <summary>
    /// onExpandEvent: whether the result window is shown.
    /// </summary>
    public class onExpandEventArg : EventArgs
    {
        public bool ExpandMode;
    }

    /// <summary>
    /// onSearchQuery: the recorders to search, and the unit (0 for all units).
    /// </summary>
    public class onSearchEventArg : EventArgs
    {
        public List<SearchDevice> myList;
        public short UnitID;
    }

    /// <summary>
    /// onSearchTypeTag: the selected tab.
    /// </summary>
    public class onSearchTypeTagEventArg : EventArgs
    {
        public bool isAlarmLog;
        public bool isOpeLog;
    }

    /// <summary>
    /// onAlarmlogQuery: the alarms (globalAlarmid) to search, and the time range.
    /// </summary>
    public class onAlarmlogEventArg : EventArgs
    {
        public ArrayList alarmid;
        public DateTime startTime;
        public DateTime endTime;
    }

    /// <summary>
    /// onOpelogQuery: the time range, and the operator, client and operation type lists.
    /// </summary>
    public class onOperationlogEventArg : EventArgs
    {
        public DateTime startTime;
        public DateTime endTime;
        public ArrayList operatorlist;
        public ArrayList clientlist;
        public ArrayList opetypelist;
    }

    /// <summary>
    /// onNotifyVisibility: whether the result window is shown, and the selected tab.
    /// </summary>
    public class VisibleChangeArgs : EventArgs
    {
        public bool isResultWindowShow { get; private set; }
        public bool isAlarmlog { get; private set; }
        public bool isOpelog { get; private set; }

        public VisibleChangeArgs(bool isResultWindowShow, bool isAlarmlog, bool isOpelog)
        {
            this.isResultWindowShow = isResultWindowShow;
            this.isAlarmlog = isAlarmlog;
            this.isOpelog = isOpelog;
        }
    }
}
