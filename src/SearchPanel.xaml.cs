/*
 * Drives a WPF search panel with three tabs (event search, alarm log and operation log). Its show
 * methods fill checkbox lists of cameras, recorders, operators and clients from the XML returned
 * by info.getStructureList. Per-list counters keep tri-state "select all" boxes in step with the
 * items. On a search click the chosen dates, times and boxes become an argument object raised
 * through onSearchQuery, onAlarmlogQuery or onOpelogQuery, or, on a failed check, an EndReason
 * code plus onErrorEvent. Event searches can be split into recorder segments using the table
 * handed to SetRecorderHistory, and info must be set before any list is shown or searched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization;
using System.Threading;
using System.Windows.Media.Animation;
using System.Collections;
using System.Xml.Linq;
using ASM970.Lib.Common;
using ASM970.Lib.OperationLog;
using System.Data;
using System.IO;
using ASM970.Lib.XML;
using ASM970.Lib.ResolveHost;
using ASM970.Lib.ipropsapi;

namespace ASM970.control.GUI.SPanel
{
    /// <summary>
    /// SearchPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchPanel : UserControl
    {
        #region variable

        /// <summary>
        /// Length in milliseconds of the width animation that MakeAnimation builds.
        /// </summary>
        const double ani_time = 100;
        /// <summary>
        /// Target widths that ChangeLongMode hands to MakeAnimation: val_base when the panel
        /// collapses and val_width when it expands.
        /// </summary>
        const double val_base = 200;
        const double val_width = 1050;

        //-----
        const int val_CameraListItemWidth = 282;

        /// <summary>
        /// Timeout passed to ClsResolveHostName.ResolveHostName for each host lookup in
        /// button2_Click and GetRedundantNDR. A lookup that fails within it drops that camera or
        /// segment from the search.
        /// </summary>
        const int TIMER_RESOLVEHOST_VAL = 5000;		// 個別解決時のタイムアウト時間。
        //--Store Search Result
        String[] SearchTargetType = { "RT4", "HD7", "HD6", "HD3", "ASR5" };

        //--Center Result Data
        private const string UNIT_ID_STR = "UnitID";
        /// <summary>
        /// Column names of the recorder history table given to SetRecorderHistory. FindRedundantRec
        /// filters and reads rows by these names and builds outTable with the same columns, so they
        /// must match the host's table exactly.
        /// </summary>
        private const string REC_TYPE_STR = "RecType";
        private const string REC_ID_LID_STR = "RecIDLID";
        private const string LINKED_LID_STR = "LinkedLID";
        private const string START_TIME_STR = "StartTime";
        private const string END_TIME_STR = "EndTime";
        private const string MAIN_IPA_STR = "MainIPA";
        private const string MAIN_PORT_STR = "MainPort";
        private const string MAIN_USER_STR = "MainUsername";
        private const string MAIN_PASSWD_STR = "MainPassword";
        private const string BACKUP_IPA_STR = "BackupIPA";
        private const string BACKUP_PORT_STR = "BackupPort";
        private const string BACKUP_USER_STR = "BackupUsername";
        private const string BACKUP_PASSWD_STR = "BackupPassword";

        //--Operator List 
        const int val_OperatorListItemWidth = 282;

        //--Client List
        const int val_ClientListItemWidth = 282;

        //--Checked Num
        int AllCanCheckNumE = 9;
        /// <summary>
        /// Fixed totals for the fixed checkbox groups: 9 event boxes set by EventAllCheck, 21 alarm
        /// boxes set by EventAllCheckAlarm and 14 operation types set by AllCheckOpeType. Each must
        /// equal the number of boxes its method sets, or the click handlers never move the
        /// select-all box to true.
        /// </summary>
        int AllCanCheckNumALE = 21;
        int AllCanCheckNumOpeType = 14;
        #endregion

        #region event

        /// <summary>
        /// Ro[hC{g
        /// <summary>
        private EventHandler<onExpandEventArg> _onExpandEvent;
        /// <summary>
        /// Ro[hC{g
        /// </summary>
        public event EventHandler<onExpandEventArg> onExpandEvent
        {
            // The delegate is kept in a private field so the panel can test it for null and invoke
            // it directly. Combine and Remove act as += and -= with no locking, so subscribers are
            // expected on the UI thread.
            add { _onExpandEvent = (EventHandler<onExpandEventArg>)EventHandler<onExpandEventArg>.Combine(_onExpandEvent, value); }
            remove { _onExpandEvent = (EventHandler<onExpandEventArg>)EventHandler<onExpandEventArg>.Remove(_onExpandEvent, value); }
        }

        /// <summary>
        /// Ro[hC{g
        /// <summary>
        private EventHandler<onSearchEventArg> _onSearchQuery;
        /// <summary>
        /// Ro[hC{g
        /// </summary>
        public event EventHandler<onSearchEventArg> onSearchQuery
        {
            // Raised only by button2_Click, after every check has passed, with the devices to
            // search and C_UnitID.
            add { _onSearchQuery = (EventHandler<onSearchEventArg>)EventHandler<onSearchEventArg>.Combine(_onSearchQuery, value); }
            remove { _onSearchQuery = (EventHandler<onSearchEventArg>)EventHandler<onSearchEventArg>.Remove(_onSearchQuery, value); }
        }

        /// <summary>
        /// Ro[hC{g
        /// <summary>
        private EventHandler<onSearchTypeTagEventArg> _onSearchTypeTag;
        /// <summary>
        /// Ro[hC{g
        /// </summary>
        public event EventHandler<onSearchTypeTagEventArg> onSearchTypeTag
        {
            // Raised by TabControl_SelectionChanged, and only while the result window is shown,
            // telling handlers which log tab is now current.
            add { _onSearchTypeTag = (EventHandler<onSearchTypeTagEventArg>)EventHandler<onSearchTypeTagEventArg>.Combine(_onSearchTypeTag, value); }
            remove { _onSearchTypeTag = (EventHandler<onSearchTypeTagEventArg>)EventHandler<onSearchTypeTagEventArg>.Remove(_onSearchTypeTag, value); }
        }

        /// <summary>
        /// Alarmlog Query
        /// <summary>
        private EventHandler<onAlarmlogEventArg> _onAlarmlogQuery;
        /// <summary>
        /// Alarmlog Query
        /// </summary>
        public event EventHandler<onAlarmlogEventArg> onAlarmlogQuery
        {
            // Raised by btnAlarmlogSearch_Click with the collected alarm ids and the time range,
            // only when at least one alarm type box is checked and a unit query succeeded.
            add { _onAlarmlogQuery = (EventHandler<onAlarmlogEventArg>)EventHandler<onAlarmlogEventArg>.Combine(_onAlarmlogQuery, value); }
            remove { _onAlarmlogQuery = (EventHandler<onAlarmlogEventArg>)EventHandler<onAlarmlogEventArg>.Remove(_onAlarmlogQuery, value); }
        }

        /// <summary>
        /// Close Request
        /// <summary>
        private EventHandler _onCloseRequest;
        /// <summary>
        /// Close Request
        /// </summary>
        public event EventHandler onCloseRequest
        {
            // Raised by Image_MouseDown, passing the clicked element and its mouse arguments
            // rather than the panel.
            add { _onCloseRequest = (EventHandler)EventHandler.Combine(_onCloseRequest, value); }
            remove { _onCloseRequest = (EventHandler)EventHandler.Remove(_onCloseRequest, value); }
        }

        #endregion

        #region variable

        /// <summary>
        /// Backing field for isTime24H; the getter returns this stored flag rather than reading the
        /// pickers.
        /// </summary>
        private bool _isTime24H;
        /// <summary>
        /// {כ
        /// </summary>
        public bool isTime24H
        {
            // Only the six time-of-day pickers switch, between "HH:mm" (24-hour) and "hh:mm tt"
            // (12-hour with AM/PM). The date pickers keep whatever SetTimeFormat last gave them.
            set
            {
                _isTime24H = value;
                if (value)
                {
                    this.StartDateTime.CustomFormat = "HH:mm";
                    this.EndDateTime.CustomFormat = "HH:mm";
                    this.StartDateTimeAlm.CustomFormat = "HH:mm";
                    this.EndDateTimeAlm.CustomFormat = "HH:mm";
                    this.StartDateTimeOpe.CustomFormat = "HH:mm";
                    this.EndDateTimeOpe.CustomFormat = "HH:mm";
                }
                else
                {
                    this.StartDateTime.CustomFormat = "hh:mm tt";
                    this.EndDateTime.CustomFormat = "hh:mm tt";
                    this.StartDateTimeAlm.CustomFormat = "hh:mm tt";
                    this.EndDateTimeAlm.CustomFormat = "hh:mm tt";
                    this.StartDateTimeOpe.CustomFormat = "hh:mm tt";
                    this.EndDateTimeOpe.CustomFormat = "hh:mm tt";
                }
            }
            get { return _isTime24H; }
        }

        private int _LangType;
        public int LangType
        {
            // Reapplies the date pattern to all six date pickers, targets 0 to 5 of SetTimeFormat,
            // using the current TimeFormat.
            set
            {
                _LangType = value;
                SetTimeFormat(0, TimeFormat, _LangType);
                SetTimeFormat(1, TimeFormat, _LangType);
                SetTimeFormat(2, TimeFormat, _LangType);
                SetTimeFormat(3, TimeFormat, _LangType);
                SetTimeFormat(4, TimeFormat, _LangType);
                SetTimeFormat(5, TimeFormat, _LangType);
            }
            get { return _LangType; }
        }

        /// <summary>
        /// native
        /// <summary>
        private int _TimeFormat;
        /// <summary>
        /// native
        /// <summary>
        public int TimeFormat
        {
            // Values 0 to 4 select a date pattern in SetTimeFormat. Any other value makes each
            // call return -3, leaving every picker with its previous format, and the setter does
            // not check the result.
            set
            {
                _TimeFormat = value;
                SetTimeFormat(0, _TimeFormat, LangType);
                SetTimeFormat(1, _TimeFormat, LangType);
                SetTimeFormat(2, _TimeFormat, LangType);
                SetTimeFormat(3, _TimeFormat, LangType);
                SetTimeFormat(4, _TimeFormat, LangType);
                SetTimeFormat(5, _TimeFormat, LangType);
            }
            get { return _TimeFormat; }
        }
        #endregion

        #region value
        /// <summary>
        /// Server access object read by every list builder, by the alarm search and by
        /// SetPanelEnableOpelog. The unit-specific show methods return -1 when it is null, but
        /// showCameraList(DataTable), showAlarmLogSearchList(DataTable), btnAlarmlogSearch_Click
        /// and SetPanelEnableOpelog read it without a check, so it must be set first.
        /// </summary>
        public XMLServerInfo info { get; set; }

        private bool _isResultWindowShow;
        /// <summary>
        /// \MpylȂ̂ł(\ʂ̕`)
        /// </summary>
        public bool isResultWindowShow
        {
            // Every assignment, including one of the same value, swaps the expand and cut-down
            // images and raises onExpandEvent with the new mode. The constructor's assignment
            // raises nothing because no handler can be attached yet.
            set
            {
                _isResultWindowShow = value;
                if (_isResultWindowShow)
                {
                    this.ExpandImage.Visibility = Visibility.Hidden;
                    this.CutdownImage.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ExpandImage.Visibility = Visibility.Visible;
                    this.CutdownImage.Visibility = Visibility.Hidden;
                }
                if (_onExpandEvent != null)
                {
                    this._onExpandEvent(this, new onExpandEventArg() { ExpandMode = isResultWindowShow });
                }
            }
            get { return _isResultWindowShow; }
        }

        /// <summary>
        /// Alarm log^OȂ
        /// </summary>
        public bool isAlarmlog
        {
            get
            {
                // SelectedIndex 1 is treated as the alarm log tab here, in
                // ResultshowImage_MouseDown and in TabControl_SelectionChanged. Reordering the
                // tabs in markup would change the meaning of all three.
                if (1 == this.SearchTab.SelectedIndex) return true;
                return false;
            }
        }

        /// <summary>
        /// gɂȂRgł
        /// </summary>
        public bool IsNowSearching { get; set; }

        /// <summary>
        /// f蔻歂ĂȂȂ
        /// 
        /// 0F     IӍ ݒ
        /// 1F     IݒƊԑԂɂ
        /// 2F     Ώۃfn
        /// 3F     Ώۃfn_
        /// 4F     ݒnɂ
        /// 5F    
        /// 6F     Ώۃfn\ʂȂ
        /// 7F     Iz߂Ă
        /// 8F     ݒnɂ
        /// </summary>
        public int EndReason { get; set; }

        #endregion

        #region event

        /// <summary>
        /// Raised on every failed search check after EndReason is set. Handlers tell the cause by
        /// EndReason: 1 equal or reversed event times, 2 zero HD600 search type, 3 no camera
        /// checked, 6 no device left, 4 and 5 for the alarm log, 7 and 8 for the operation log.
        /// </summary>
        private EventHandler _onErrorEvent;
        public event EventHandler onErrorEvent
        {
            add { _onErrorEvent = (EventHandler)EventHandler.Combine(_onErrorEvent, value); }
            remove { _onErrorEvent = (EventHandler)EventHandler.Remove(_onErrorEvent, value); }
        }

        private EventHandler _onSearchErrMsgNotify;
        public event EventHandler onSearchErrMsgNotify
        {
            add { _onSearchErrMsgNotify = (EventHandler)EventHandler.Combine(_onSearchErrMsgNotify, value); }
            remove { _onSearchErrMsgNotify = (EventHandler)EventHandler.Remove(_onSearchErrMsgNotify, value); }
        }

        #endregion
        /// <summary>
        /// Order matters here: InitializeComponent must create the pickers before handlers and
        /// ranges are attached, and m_SearchType must exist before QueryReset calls ResetType on
        /// it.
        /// </summary>
        public SearchPanel()
        {
            InitializeComponent();
            //GĂfil[Xɓo^
            this.StartDate.CloseUp += new EventHandler(StartDate_CloseUp);
            // Each CloseUp handler reapplies SetTimeFormat to its own picker when its calendar
            // drop-down closes: StartDate 0, EndDate 1, the alarm pickers 2 and 3, the operation
            // pickers 4 and 5.
            this.EndDate.CloseUp += new EventHandler(EndDate_CloseUp);

            this.StartDateAlm.CloseUp += new EventHandler(StartDateAlm_CloseUp);
            this.EndDateAlm.CloseUp += new EventHandler(EndDateAlm_CloseUp);

            this.StartDateOpe.CloseUp += new EventHandler(StartDateOpe_CloseUp);
            this.EndDateOpe.CloseUp += new EventHandler(EndDateOpe_CloseUp);

            // Pickers share one fixed range. The same upper end is the clamp used by QueryReset
            // and the interval buttons, so the Value assigned there never goes past MaxDate.
            this.StartDateOpe.MinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            this.StartDateOpe.MaxDate = new DateTime(2034, 12, 31, 23, 59, 59);
            this.EndDateOpe.MinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            this.EndDateOpe.MaxDate = new DateTime(2034, 12, 31, 23, 59, 59);

            //݂̊gԏԂ
            isResultWindowShow = false;

            //f[^zbgU
            m_SearchType = new SearchTypeCheck();
            // XAML bindings on this control resolve against m_SearchType, and button2_Click later
            // reads its per-model search types.
            this.DataContext = m_SearchType;

            //^Ԑݒ
            QueryReset();

            SearchTargetList = null;

            // Assigning the properties runs their setters, which write the starting formats:
            // 12-hour times, and TimeFormat 0 giving "dd/MM/yyyy" dates.
            isTime24H = false;
            LangType = 0;
            TimeFormat = 0;

            // The event and alarm pickers get their range after QueryReset has already set their
            // values; those values lie within it because QueryReset clamps to the same upper end.
            this.StartDate.MinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            this.StartDate.MaxDate = new DateTime(2034, 12, 31, 23, 59, 59);
            this.EndDate.MinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            this.EndDate.MaxDate = new DateTime(2034, 12, 31, 23, 59, 59);
            this.StartDateAlm.MinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            this.StartDateAlm.MaxDate = new DateTime(2034, 12, 31, 23, 59, 59);
            this.EndDateAlm.MinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            this.EndDateAlm.MaxDate = new DateTime(2034, 12, 31, 23, 59, 59);
        }

        /// <summary>
        /// 市ߏ𗧂ƂɎs~Ȃʂ
        /// </summary>
        public SearchTypeCheck m_SearchType;

        /// <summary>
        /// NŎXg\
        /// </summary>
        public SearchDevice[] SearchTargetList;

        /// <summary>
        /// Ŏ[DVRlXg
        /// </summary>
        private List<CamListItem> C_CamList;

        /// <summary>
        /// gɎ󂯎TJXgi[DVR/Recj
        /// </summary>
        private CamListItem[] AL_CamList;
        /// <summary>
        /// Recorder items of the alarm log tab, kept so the next show call can detach their
        /// handlers and remove them from listBoxAD.
        /// </summary>
        private CamListItem[] AL_RecList;

        /// <summary>
        /// ݂̃jbgID
        /// </summary>
        private short C_UnitID;

        /// <summary>
        /// ݎI ent Ώۂ[DVR̐
        /// </summary>
        private int nowCheckedNumC = 0;

        /// <summary>
        /// WdǗR
        /// </summary>
        private int AllCanCheckNumC = 0;


        /// <summary>
        /// ݎIEventG
        /// </summary>
        private int nowCheckedNumE = 0;

        /// <summary>
        /// dʂ̓gɎ󂯎TJXgi[ DVRj
        /// </summary>
        private int nowCheckedNumALC = 0;
        /// <summary>
        /// Number of alarm camera items built by the last show call; AC_item_Click compares
        /// nowCheckedNumALC with it to set chkALCAllSelect.
        /// </summary>
        private int AllCanCheckNumALC = 0;

        /// <summary>
        /// dʂ̓gɎ󂯎TJXgi Recj
        /// </summary>
        private int nowCheckedNumALD = 0;
        /// <summary>
        /// Number of alarm recorder items built by the last show call; AD_item_Click compares
        /// nowCheckedNumALD with it.
        /// </summary>
        private int AllCanCheckNumALD = 0;

        /// <summary>
        /// ݎI _G
        /// </summary>
        private int nowCheckedNumALE = 0;

        /// <summary>
        /// lItĂ邩ǂꂽVisible̕ύXB
        /// </summary>
        public event EventHandler<VisibleChangeArgs> onNotifyVisibility;

        /// <summary>
        /// Recorder history set by SetRecorderHistory. While it is null or has no rows,
        /// button2_Click searches each address over the whole range; otherwise it splits each
        /// search into segments through GetRedundantNDR.
        /// </summary>
        protected DataTable backupHistory;
        /// <summary>
        /// ASR500̃`lID
        /// </summary>
        protected DataTable ASR500CamID;



        //------Operation log Setting-----//
        #region operationlog variable
        private int nowCheckedNumOpeOperator = 0;
        /// <summary>
        /// Totals set by showOpeLogSearchList to the number of items actually kept. The item click
        /// handlers compare the running counts against them to set the select-all boxes.
        /// </summary>
        private int AllCanCheckNumOpeOperator = 0;

        private int nowCheckedNumOpeClient = 0;
        private int AllCanCheckNumOpeClient = 0;

        /// <summary>
        /// Running count of checked operation type boxes, kept by chkOpeType_Click and reset by
        /// AllCheckOpeType.
        /// </summary>
        private int nowCheckedNumOpeType = 0;
        #endregion

        #region operationlog event
        /// <summary>
        /// OyвODB̏s{B
        /// </summary>
        public event EventHandler<onOperationlogEventArg> onOpelogQuery;
        #endregion

        #region operationlog value

        /// <summary>
        /// Operation log
        /// </summary>
        public bool isOpelog
        {
            get
            {
                if (2 == this.SearchTab.SelectedIndex) return true;
                return false;
            }
        }

        /// <summary>
        /// ݎIr^゠Ə[̃XgBB
        /// </summary>
        private OpeLogListItem[] OpeOperatorList;

        /// <summary>
        /// ݎIr^ނ̃XgBB
        /// </summary>
        private OpeLogListItem[] OpeClientList;
        #endregion

        /// <summary>
        /// Camera list for all units
        /// </summary>
        /// <param name="GlobalCamData"></param>
        public void showCameraList(DataTable GlobalCamData)
        {
            // Builds the event search camera list across every unit the server reports. The
            // checked count restarts, old items leave listBox1, and a scratch table gathers one
            // row per camera logical id before items are made in id order.
            nowCheckedNumC = 0;
            if (C_CamList != null)
            {
                foreach (CamListItem item in C_CamList) listBox1.Children.Remove(item);
            }

            // camTable also removes duplicates. A logical id already added from an earlier unit or
            // channel is skipped, so the first unit to report a camera supplies its address,
            // credentials and channel.
            DataTable camTable = new DataTable();
            camTable.Locale = CultureInfo.InvariantCulture;
            camTable.Columns.Add("CamLogicID", typeof(int));
            camTable.Columns.Add("CamTitle", typeof(string));
            camTable.Columns.Add("Model", typeof(int));
            camTable.Columns.Add("IPA", typeof(string));
            camTable.Columns.Add("Port", typeof(string));
            camTable.Columns.Add("Username", typeof(string));
            camTable.Columns.Add("Password", typeof(string));
            camTable.Columns.Add(UNIT_ID_STR, typeof(int));
            camTable.Columns.Add("Chnl", typeof(string));

            // The mode 0 result is read for Unit elements, and each unit's mode 5 result for
            // VideoChnl elements whose parent carries IPA, Port, credentials and Model. ErrorCode
            // -1 on the first call leaves the list unbuilt; on a unit call it skips that unit.
            ResultDat ret = info.getStructureList(0, 0, info.UnitID);
            if (ret.ErrorCode != -1)
            {
                XElement xmlElements = XElement.Parse(ret.XmlData);
                var unitlist = from n in xmlElements.Descendants("Unit") select n;
                foreach (XElement unititem in unitlist)
                {
                    // The catch sits inside the unit loop, so a missing UnitID, unparsable XML or
                    // failed cast abandons only the rest of that unit and the next unit is still
                    // read.
                    try
                    {
                        int unitid = (int)unititem.Attribute(UNIT_ID_STR);
                        ResultDat ret1 = info.getStructureList(5, 0, unitid);
                        if (ret1.ErrorCode == -1) continue;

                        XElement chnlElements = XElement.Parse(ret1.XmlData);
                        var chnllist = from n in chnlElements.Descendants("VideoChnl") select n;
                        foreach (XElement chnl in chnllist)
                        {
                            int camlid = (int)chnl.Attribute("CameraLID");
                            // The RowFilter of a DefaultView is state kept on the table's view. It
                            // is cleared after each test because the later sort reads the same
                            // DefaultView, and a filter left in place would hide rows from it.
                            DataView existView = camTable.DefaultView;
                            existView.RowFilter = "CamLogicID=" + camlid.ToString();
                            if (existView.Count == 0)
                            {
                                // GlobalCamData must have LogicalID and Title columns; it supplies
                                // the display title. Its DefaultView filter is reset afterwards so
                                // the caller's table is not left filtered.
                                DataView globalView = GlobalCamData.DefaultView;
                                globalView.RowFilter = "LogicalID=" + camlid.ToString();
                                // A camera that GlobalCamData has no row for is left out, with both
                                // filters cleared, and the unit's next channel is read.
                                if (globalView.Count == 0) { globalView.RowFilter = null; existView.RowFilter = null; continue; }
                                DataRow newRow = camTable.NewRow();
                                newRow["CamLogicID"] = camlid;
                                newRow["CamTitle"] = globalView[0]["Title"];
                                newRow[UNIT_ID_STR] = unitid;
                                newRow["IPA"] = (string)chnl.Parent.Attribute("IPA");
                                newRow["Port"] = (string)chnl.Parent.Attribute("Port");
                                newRow["Username"] = (string)chnl.Parent.Attribute("Username");
                                newRow["Password"] = (string)chnl.Parent.Attribute("Password");
                                newRow["Chnl"] = (string)chnl.Attribute("Chnl");
                                // Model -1 reaches CamListItem.DeviceType, and button2_Click then
                                // sends such a device to the getSearchType_ND branch.
                                newRow["Model"] = -1;
                                for (int idx = 0; idx < SearchTargetType.Count(); idx++)
                                {
                                    // Model is matched by substring. A later match in
                                    // SearchTargetType overwrites an earlier one, so the highest
                                    // matching index wins, and no match or no Model leaves -1.
                                    if (((string)chnl.Parent.Attribute("Model") ?? "").Contains(SearchTargetType[idx])) newRow["Model"] = idx;
                                }
                                camTable.Rows.Add(newRow);
                                globalView.RowFilter = null;
                            }
                            existView.RowFilter = null;
                        }
                    }
                    catch { }
                }

                if (camTable.Rows.Count > 0)
                {
                    DataView sortedView = camTable.DefaultView;
                    // Sorting the view orders items by logical id ascending. ToString("D7") pads
                    // the id to seven digits, e.g. 42 becomes "0000042" before the title.
                    sortedView.Sort = "CamLogicID ASC";
                    C_CamList = new List<CamListItem>();
                    int counter = 0;
                    for (int idx = 0; idx < sortedView.Count; idx++)
                    {
                        CamListItem newitem = new CamListItem();
                        newitem.Content = ((int)sortedView[idx]["CamLogicID"]).ToString("D7") + " " + sortedView[idx]["CamTitle"];
                        // Tag holds the id as text, and button2_Click uses it as the key of each
                        // device's id map. Click goes to C_item_Click, which keeps the checked
                        // count.
                        newitem.Tag = sortedView[idx]["CamLogicID"].ToString();
                        newitem.IPA = sortedView[idx]["IPA"].ToString();
                        newitem.Port = sortedView[idx]["Port"].ToString();
                        newitem.Username = sortedView[idx]["Username"].ToString();
                        newitem.Password = sortedView[idx]["Password"].ToString();
                        newitem.Chnl = sortedView[idx]["Chnl"].ToString();
                        newitem.DeviceType = (int)sortedView[idx]["Model"];
                        newitem.UnitID = (int)sortedView[idx][UNIT_ID_STR];

                        // FindResource throws ResourceReferenceKeyNotFoundException rather than
                        // returning null, so the fixed colours and sizes in the catch apply only
                        // when the SearchCameratem2 style cannot be found.
                        try
                        {
                            newitem.Style = (Style)this.FindResource("SearchCameratem2");
                        }
                        catch (System.Windows.ResourceReferenceKeyNotFoundException)
                        {
                            newitem.Foreground = Brushes.White;
                            newitem.BorderBrush = Brushes.DarkGray;
                            newitem.FontSize = 14;
                            newitem.Height = 16;
                            newitem.HorizontalAlignment = HorizontalAlignment.Left;
                            newitem.VerticalAlignment = VerticalAlignment.Top;
                        }
                        newitem.Width = val_CameraListItemWidth;
                        newitem.Click += new RoutedEventHandler(C_item_Click);
                        listBox1.Children.Add(newitem);
                        C_CamList.Add(newitem);
                        counter++;
                    }
                    // The total equals the number of items just added; C_item_Click needs it to
                    // decide when all are checked.
                    AllCanCheckNumC = counter;
                }
            }
            camTable.Dispose();
        }

        /// <summary>
        /// Alarm log camera and recorder lists for all units
        /// </summary>
        /// <param name="GlobalCamData"></param>
        public void showAlarmLogSearchList(DataTable GlobalCamData)
        {
            // Rebuilds both alarm lists for all units. All three alarm counters restart, and each
            // old item has its handler detached before removal. A new delegate instance removes
            // the earlier one because delegates compare equal by target and method.
            nowCheckedNumALC = 0;
            nowCheckedNumALD = 0;
            nowCheckedNumALE = 0;
            if (AL_CamList != null)
            {
                foreach (CamListItem item in AL_CamList)
                {
                    item.Click -= new RoutedEventHandler(AC_item_Click);
                    listBoxAC.Children.Remove(item);
                }
            }
            if (AL_RecList != null)
            {
                foreach (CamListItem item in AL_RecList)
                {
                    item.Click -= new RoutedEventHandler(AD_item_Click);
                    listBoxAD.Children.Remove(item);
                }
            }

            // Cameras come straight from GlobalCamData sorted by LogicalID, with no channel
            // lookup, so these items carry no address or channel and only the id, title and unit
            // matter for the alarm search.
            if (GlobalCamData.Rows.Count > 0)
            {
                DataView camView = GlobalCamData.DefaultView;
                camView.Sort = "LogicalID ASC";
                AL_CamList = new CamListItem[camView.Count];
                int camCounter = 0;
                for (int idx = 0; idx < camView.Count; idx++)
                {
                    CamListItem newitem = new CamListItem();
                    newitem.Content = ((int)camView[idx]["LogicalID"]).ToString("D7") + " " + camView[idx]["Title"];
                    newitem.Tag = camView[idx]["LogicalID"].ToString();
                    // The unboxing cast needs GlobalCamData's UnitID column to hold short values;
                    // an int column would throw InvalidCastException here and stop the whole
                    // method.
                    newitem.UnitID = (short)camView[idx][UNIT_ID_STR];

                    try
                    {
                        newitem.Style = (Style)this.FindResource("SearchCameratem2");
                    }
                    catch (System.Windows.ResourceReferenceKeyNotFoundException)
                    {
                        newitem.Foreground = Brushes.White;
                        newitem.BorderBrush = Brushes.DarkGray;
                        newitem.FontSize = 14;
                        newitem.Height = 16;
                        newitem.HorizontalAlignment = HorizontalAlignment.Left;
                        newitem.VerticalAlignment = VerticalAlignment.Top;
                    }
                    newitem.Width = val_CameraListItemWidth;
                    newitem.Click += new RoutedEventHandler(AC_item_Click);
                    listBoxAC.Children.Add(newitem);
                    AL_CamList[camCounter] = newitem;
                    camCounter++;
                }
                AllCanCheckNumALC = camCounter;
            }

            // Every unit's recorder items are kept, so the next call removes them all.
            List<CamListItem> recItems = new List<CamListItem>();
            ResultDat ret = info.getStructureList(0, 0, info.UnitID);
            if (ret.ErrorCode != -1)
            {
                XElement xmlElements = XElement.Parse(ret.XmlData);
                var unitlist = from n in xmlElements.Descendants("Unit") select n;
                foreach (XElement unititem in unitlist)
                {
                    try
                    {
                        int unitid = (int)unititem.Attribute(UNIT_ID_STR);
                        ResultDat ret1 = info.getStructureList(5, 0, unitid);
                        if (ret1.ErrorCode == -1) continue;

                        XElement recElements = XElement.Parse(ret1.XmlData);
                        var reclist = from n in recElements.Descendants("Recorder") select n;
                        foreach (XElement recitem in reclist)
                        {
                            CamListItem newitem = new CamListItem();
                            // Content is the unit id padded to two digits and the recorder id
                            // padded to five, e.g. unit 3 and recorder 12 give "0300012" followed
                            // by the title.
                            newitem.Content = unitid.ToString("00") + ((int)recitem.Attribute("LogicalID")).ToString("00000") + " " + (string)recitem.Attribute("Title");
                            newitem.Tag = (string)recitem.Attribute("LogicalID");
                            newitem.DeviceType = -1;
                            newitem.UnitID = unitid;

                            try
                            {
                                newitem.Style = (Style)this.FindResource("SearchCameratem2");
                            }
                            catch (System.Windows.ResourceReferenceKeyNotFoundException)
                            {
                                newitem.Foreground = Brushes.White;
                                newitem.BorderBrush = Brushes.DarkGray;
                                newitem.FontSize = 14;
                                newitem.Height = 16;
                                newitem.HorizontalAlignment = HorizontalAlignment.Left;
                                newitem.VerticalAlignment = VerticalAlignment.Top;
                            }
                            newitem.Width = val_CameraListItemWidth;
                            newitem.Click += new RoutedEventHandler(AD_item_Click);
                            listBoxAD.Children.Add(newitem);
                            recItems.Add(newitem);
                        }
                    }
                    catch { }
                }
            }
            AL_RecList = recItems.ToArray();
            AllCanCheckNumALD = AL_RecList.Length;
            // C_UnitID 0 makes btnAlarmlogSearch_Click loop over every unit and match checked
            // items to each unit by their UnitID.
            C_UnitID = 0;
        }

        /// <summary>
        /// Camera list for one unit
        /// </summary>
        /// <param name="unit_id"></param>
        /// <returns></returns>
        public int showCameraList(short unit_id)
        {
            // Rebuilds the event list for one unit. Returns -1 when info is null or the mode 4
            // camera query fails, -2 when the mode 5 channel query fails, and 0 otherwise. After
            // either query fails the old items are already removed.
            if (info == null) return -1;
            nowCheckedNumC = 0;
            if (C_CamList != null)
            {
                foreach (CamListItem item in C_CamList)
                {
                    item.Click -= new RoutedEventHandler(C_item_Click);
                    listBox1.Children.Remove(item);
                }
            }
            C_CamList = new List<CamListItem>();

            ResultDat camRet = info.getStructureList(4, 0, unit_id);
            if (camRet.ErrorCode == -1) return -1;
            ResultDat chnlRet = info.getStructureList(5, 0, unit_id);
            if (chnlRet.ErrorCode == -1) return -2;

            XElement camElements = XElement.Parse(camRet.XmlData);
            // Cameras are ordered by numeric LogicalID. A camera gets an item only when some
            // VideoChnl has a CameraLID string equal to its LogicalID string, so ids must be
            // written identically in both results: "7" does not match "007".
            var camlist = from n in camElements.Descendants("Camera") orderby (int)n.Attribute("LogicalID") select n;
            XElement chnlElements = XElement.Parse(chnlRet.XmlData);

            int counter = 0;
            foreach (XElement elm in camlist)
            {
                var chnllist = from n in chnlElements.Descendants("VideoChnl")
                               where (string)n.Attribute("CameraLID") == (string)elm.Attribute("LogicalID")
                               select n;
                if (chnllist.Count() != 0)
                {
                    CamListItem newitem = new CamListItem();
                    // Same seven-digit label as the recorder items, e.g. unit 2 and camera 15 give
                    // "0200015" followed by the title.
                    newitem.Content = unit_id.ToString("00") + ((int)elm.Attribute("LogicalID")).ToString("00000") + " " + (string)elm.Attribute("Title");
                    newitem.Tag = (string)elm.Attribute("LogicalID");
                    // When a camera has several channels, only the first one found supplies the
                    // address, credentials, channel and model.
                    XElement chnl = chnllist.First();
                    newitem.IPA = (string)chnl.Parent.Attribute("IPA");
                    newitem.Port = (string)chnl.Parent.Attribute("Port");
                    newitem.Username = (string)chnl.Parent.Attribute("Username");
                    newitem.Password = (string)chnl.Parent.Attribute("Password");
                    newitem.Chnl = (string)chnl.Attribute("Chnl");
                    newitem.DeviceType = -1;
                    newitem.UnitID = unit_id;
                    for (int idx = 0; idx < SearchTargetType.Count(); idx++)
                    {
                        if (((string)chnl.Parent.Attribute("Model") ?? "").Contains(SearchTargetType[idx])) newitem.DeviceType = idx;
                    }

                    try
                    {
                        newitem.Style = (Style)this.FindResource("SearchCameratem2");
                    }
                    catch (System.Windows.ResourceReferenceKeyNotFoundException)
                    {
                        newitem.Foreground = Brushes.White;
                        newitem.BorderBrush = Brushes.DarkGray;
                        newitem.FontSize = 14;
                        newitem.Height = 16;
                        newitem.HorizontalAlignment = HorizontalAlignment.Left;
                        newitem.VerticalAlignment = VerticalAlignment.Top;
                    }
                    newitem.Width = val_CameraListItemWidth;
                    newitem.Click += new RoutedEventHandler(C_item_Click);
                    listBox1.Children.Add(newitem);
                    C_CamList.Add(newitem);
                    counter++;
                }
            }
            AllCanCheckNumC = counter;
            // C_UnitID is shared with the alarm tab: whichever show call ran last decides whether
            // btnAlarmlogSearch_Click searches one unit or all, and button2_Click copies it into
            // onSearchEventArg.UnitID.
            C_UnitID = unit_id;
            return 0;
        }

        /// <summary>
        /// Alarm log camera and recorder lists for one unit
        /// </summary>
        /// <param name="unit_id"></param>
        /// <returns></returns>
        public int showAlarmLogSearchList(short unit_id)
        {
            // Rebuilds the alarm camera and recorder lists for one unit. It returns -1 for null
            // info or a failed camera query and -2 for a failed recorder query. Unlike the event
            // list, every camera gets an item whether or not it has a channel.
            if (info == null) return -1;
            nowCheckedNumALC = 0;
            nowCheckedNumALD = 0;
            nowCheckedNumALE = 0;
            if (AL_CamList != null)
            {
                foreach (CamListItem item in AL_CamList)
                {
                    item.Click -= new RoutedEventHandler(AC_item_Click);
                    listBoxAC.Children.Remove(item);
                }
            }
            if (AL_RecList != null)
            {
                foreach (CamListItem item in AL_RecList)
                {
                    item.Click -= new RoutedEventHandler(AD_item_Click);
                    listBoxAD.Children.Remove(item);
                }
            }

            ResultDat camRet = info.getStructureList(4, 0, unit_id);
            if (camRet.ErrorCode == -1) return -1;
            ResultDat recRet = info.getStructureList(5, 0, unit_id);
            if (recRet.ErrorCode == -1) return -2;

            XElement camElements = XElement.Parse(camRet.XmlData);
            var camlist = from n in camElements.Descendants("Camera") orderby (int)n.Attribute("LogicalID") select n;
            XElement recElements = XElement.Parse(recRet.XmlData);
            // camlist is a deferred query, so Count() and the foreach each run it. The array size
            // matches the loop because the parsed XML does not change in between.
            AL_CamList = new CamListItem[camlist.Count()];

            int counter = 0;
            foreach (XElement elm in camlist)
            {
                CamListItem newitem = new CamListItem();
                newitem.Content = unit_id.ToString("00") + ((int)elm.Attribute("LogicalID")).ToString("00000") + " " + (string)elm.Attribute("Title");
                newitem.Tag = (string)elm.Attribute("LogicalID");
                newitem.DeviceType = -1;
                newitem.UnitID = unit_id;

                try
                {
                    newitem.Style = (Style)this.FindResource("SearchCameratem2");
                }
                catch (System.Windows.ResourceReferenceKeyNotFoundException)
                {
                    newitem.Foreground = Brushes.White;
                    newitem.BorderBrush = Brushes.DarkGray;
                    newitem.FontSize = 14;
                    newitem.Height = 16;
                    newitem.HorizontalAlignment = HorizontalAlignment.Left;
                    newitem.VerticalAlignment = VerticalAlignment.Top;
                }
                newitem.Width = val_CameraListItemWidth;
                newitem.Click += new RoutedEventHandler(AC_item_Click);
                listBoxAC.Children.Add(newitem);
                AL_CamList[counter] = newitem;
                counter++;
            }
            AllCanCheckNumALC = counter;

            // Recorders are read from the same mode 5 result that the event list reads channels
            // from.
            var reclist = from n in recElements.Descendants("Recorder") select n;
            AL_RecList = new CamListItem[reclist.Count()];
            counter = 0;
            foreach (XElement recitem in reclist)
            {
                CamListItem newitem = new CamListItem();
                newitem.Content = unit_id.ToString("00") + ((int)recitem.Attribute("LogicalID")).ToString("00000") + " " + (string)recitem.Attribute("Title");
                newitem.Tag = (string)recitem.Attribute("LogicalID");
                newitem.DeviceType = -1;
                newitem.UnitID = unit_id;

                try
                {
                    newitem.Style = (Style)this.FindResource("SearchCameratem2");
                }
                catch (System.Windows.ResourceReferenceKeyNotFoundException)
                {
                    newitem.Foreground = Brushes.White;
                    newitem.BorderBrush = Brushes.DarkGray;
                    newitem.FontSize = 14;
                    newitem.Height = 16;
                    newitem.HorizontalAlignment = HorizontalAlignment.Left;
                    newitem.VerticalAlignment = VerticalAlignment.Top;
                }
                newitem.Width = val_CameraListItemWidth;
                newitem.Click += new RoutedEventHandler(AD_item_Click);
                listBoxAD.Children.Add(newitem);
                AL_RecList[counter] = newitem;
                counter++;
            }
            AllCanCheckNumALD = counter;
            C_UnitID = unit_id;
            return 0;
        }

        /// <summary>
        /// Camera item click (event search)
        /// </summary>
        private void C_item_Click(object sender, RoutedEventArgs e)
        {
            // Runs after the click has already changed IsChecked, so the box's new state is read.
            // The count moves by one and the select-all box becomes null for some, true for all
            // and false for none. With 5 items, checking the fifth gives 5 and true, and
            // unchecking one then gives 4 and null.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (senderCheck != null) nowIsChecked = senderCheck.IsChecked;

            // A sender that is not a CheckBox, or a box left in the null state, changes nothing.
            if (nowIsChecked != null && true == nowIsChecked)
            {
                this.nowCheckedNumC = this.nowCheckedNumC + 1;
                if (this.nowCheckedNumC > 0 && this.nowCheckedNumC < AllCanCheckNumC)
                {
                    chkCAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumC == AllCanCheckNumC)
                {
                    chkCAllSelect.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumC = this.nowCheckedNumC - 1;
                if (this.nowCheckedNumC > 0 && this.nowCheckedNumC < AllCanCheckNumC)
                {
                    chkCAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumC == 0)
                {
                    chkCAllSelect.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Recorder item click (alarm log)
        /// </summary>
        private void AD_item_Click(object sender, RoutedEventArgs e)
        {
            // Same counting as C_item_Click, against AllCanCheckNumALD and chkALDAllSelect for the
            // recorder items.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (senderCheck != null) nowIsChecked = senderCheck.IsChecked;

            if (nowIsChecked != null && true == nowIsChecked)
            {
                this.nowCheckedNumALD = this.nowCheckedNumALD + 1;
                if (this.nowCheckedNumALD > 0 && this.nowCheckedNumALD < AllCanCheckNumALD)
                {
                    chkALDAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumALD == AllCanCheckNumALD)
                {
                    chkALDAllSelect.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumALD = this.nowCheckedNumALD - 1;
                if (this.nowCheckedNumALD > 0 && this.nowCheckedNumALD < AllCanCheckNumALD)
                {
                    chkALDAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumALD == 0)
                {
                    chkALDAllSelect.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Camera item click (alarm log)
        /// </summary>
        private void AC_item_Click(object sender, RoutedEventArgs e)
        {
            // Same counting as C_item_Click, against AllCanCheckNumALC and chkALCAllSelect for the
            // alarm camera items.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (senderCheck != null) nowIsChecked = senderCheck.IsChecked;

            if (nowIsChecked != null && true == nowIsChecked)
            {
                this.nowCheckedNumALC = this.nowCheckedNumALC + 1;
                if (this.nowCheckedNumALC > 0 && this.nowCheckedNumALC < AllCanCheckNumALC)
                {
                    chkALCAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumALC == AllCanCheckNumALC)
                {
                    chkALCAllSelect.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumALC = this.nowCheckedNumALC - 1;
                if (this.nowCheckedNumALC > 0 && this.nowCheckedNumALC < AllCanCheckNumALC)
                {
                    chkALCAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumALC == 0)
                {
                    chkALCAllSelect.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Reapplies the date pattern to EndDate, target 1, once its calendar closes.
        /// </summary>
        private void EndDate_CloseUp(object sender, EventArgs e)
        {
            SetTimeFormat(1, TimeFormat, LangType);
        }

        private void StartDate_CloseUp(object sender, EventArgs e)
        {
            SetTimeFormat(0, TimeFormat, LangType);
        }

        private void EndDateAlm_CloseUp(object sender, EventArgs e)
        {
            SetTimeFormat(3, TimeFormat, LangType);
        }

        private void StartDateAlm_CloseUp(object sender, EventArgs e)
        {
            SetTimeFormat(2, TimeFormat, LangType);
        }

        /// <summary>
        /// Xgxݒ`FbN{bNX̓rݒ\ÂႵBB
        /// </summary>
        /// <param name="target"></param>
        /// <param name="type"></param>
        /// <param name="lng"></param>
        /// <returns></returns>
        private int SetTimeFormat(int target, int type, int lng)
        {
            // Maps target 0 to 5 onto the six date pickers and type 0 to 4 onto a CustomFormat. It
            // returns -1 for an unknown target and -3 for an unknown type, changing nothing in
            // either case, and 0 after a format is set.
            System.Windows.Forms.DateTimePicker target_dp;
            switch (target)
            {
                case 0: target_dp = StartDate; break;
                case 1: target_dp = EndDate; break;
                case 2: target_dp = StartDateAlm; break;
                case 3: target_dp = EndDateAlm; break;
                case 4: target_dp = StartDateOpe; break;
                case 5: target_dp = EndDateOpe; break;
                default: return -1;
            }

            // The current thread's culture at call time picks the branch. Its name is compared as
            // text, so only the four listed zh cultures take numeric months; zh-HK, for example,
            // gets the month-name pattern.
            CultureInfo current = Thread.CurrentThread.CurrentCulture;
            string cultureName = current.ToString();

            switch (type)
            {
                case 0: target_dp.CustomFormat = "dd/MM/yyyy"; break;
                case 1:
                    // Types 1 and 3 use abbreviated month names, e.g. "dd/MMM/yyyy". Under the
                    // listed cultures they fall back to the numeric patterns of types 0 and 2.
                    if (cultureName.Equals("zh-CN") || cultureName.Equals("zh-SG") || cultureName.Equals("zh-MO") || cultureName.Equals("zh-TW")) target_dp.CustomFormat = "dd/MM/yyyy";
                    else target_dp.CustomFormat = "dd/MMM/yyyy";
                    break;
                case 2: target_dp.CustomFormat = "MM/dd/yyyy"; break;
                case 3:
                    if (cultureName.Equals("zh-CN") || cultureName.Equals("zh-SG") || cultureName.Equals("zh-MO") || cultureName.Equals("zh-TW")) target_dp.CustomFormat = "MM/dd/yyyy";
                    else target_dp.CustomFormat = "MMM/dd/yyyy";
                    break;
                case 4: target_dp.CustomFormat = "yyyy/MM/dd"; break;
                default: return -3;
            }

            return 0;
        }

        /// <summary>
        /// e̓Rg̗LԂۂZbgB
        /// </summary>
        /// <param name="status">true:ILfalse:L</param>
        /// <returns>0:</returns>
        public int SetPanelEnable(bool status)
        {
            // Enables or disables the event search controls and the other two tabs together.
            // CancelButton always takes the opposite state, so exactly one of search and cancel is
            // usable. This is the only place that re-enables button2 and the interval buttons
            // after a search starts.
            this.ALMSearch.IsEnabled = status;
            this.OpeLogSearch.IsEnabled = status;

            this.listBox1.IsEnabled = status;
            this.grid6.IsEnabled = status;
            this.grid7.IsEnabled = status;
            this.button10.IsEnabled = status;
            this.button2.IsEnabled = status;

            //Cӂ͂g
            Search1H.IsEnabled = status;
            Search4H.IsEnabled = status;
            Search8H.IsEnabled = status;
            Search12H.IsEnabled = status;
            Search24H.IsEnabled = status;
            Search2D.IsEnabled = status;
            Search3D.IsEnabled = status;
            Search1W.IsEnabled = status;

            //L
            CancelButton.IsEnabled = !status;

            //\̗L
            this.ResultshowButton.IsEnabled = status;
            this.button1.IsEnabled = status;

            return 0;
        }

        public int SetPanelEnableAlarm(bool status)
        {
            // Alarm counterpart of SetPanelEnable; it switches the event and operation log tabs
            // along with the alarm controls and leaves the cancel button as it is.
            this.EVTSearch.IsEnabled = status;
            this.OpeLogSearch.IsEnabled = status;

            this.gridl6.IsEnabled = status;
            this.gridl7.IsEnabled = status;
            this.listBoxAC.IsEnabled = status;
            this.listBoxAD.IsEnabled = status;
            this.buttonl10.IsEnabled = status;
            this.buttonl11.IsEnabled = status;

            //Cӂ͂g
            Search1H_Alm.IsEnabled = status;
            Search4H_Alm.IsEnabled = status;
            Search8H_Alm.IsEnabled = status;
            Search12H_Alm.IsEnabled = status;
            Search24H_Alm.IsEnabled = status;
            Search2D_Alm.IsEnabled = status;
            Search3D_Alm.IsEnabled = status;
            Search1W_Alm.IsEnabled = status;

            return 0;
        }

        public int SetPanelEnableOpelog(bool pstatus)
        {
            // The other two tabs follow pstatus before the override below. When the server lacks
            // operation log search, the user can still leave the tab while every operation log
            // control stays disabled.
            bool status = pstatus;
            this.EVTSearch.IsEnabled = status;
            this.ALMSearch.IsEnabled = status;

            //IyвOԂAyяOʕێȂ\̏ꍇAyяO͎̕oȂB
            if (!info.IsOpeLogSearch) status = false;

            this.grid_ope6.IsEnabled = status;
            this.grid_ope7.IsEnabled = status;
            this.listBoxOpeClient.IsEnabled = status;
            this.listBoxOpeOperator.IsEnabled = status;
            this.btnOpelogSearch.IsEnabled = status;
            this.btnOpelogReset.IsEnabled = status;
            this.chkAllSelectOperator.IsEnabled = status;
            this.chkAllSelectClient.IsEnabled = status;

            //Cӂ͂g
            Search1H_Ope.IsEnabled = status;
            Search4H_Ope.IsEnabled = status;
            Search8H_Ope.IsEnabled = status;
            Search12H_Ope.IsEnabled = status;
            Search24H_Ope.IsEnabled = status;
            Search2D_Ope.IsEnabled = status;
            Search3D_Ope.IsEnabled = status;
            Search1W_Ope.IsEnabled = status;

            return 0;
        }

        /// <summary>
        /// Af{bNXJIusC
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Forwards the click of the close image; the sender is the image, not the panel.
            if (_onCloseRequest != null)
                _onCloseRequest(sender, e);
        }

        /// <summary>
        /// Raised by all three reset buttons after their tab has been reset, with the clicked
        /// button as sender.
        /// </summary>
        private EventHandler _onClickResetBtn;
        /// <summary>
        /// 郊Zbg{B
        /// </summary>
        public event EventHandler onClickResetBtn
        {
            add
            {
                _onClickResetBtn = (EventHandler)EventHandler.Combine(_onClickResetBtn, value);
            }
            remove
            {
                _onClickResetBtn = (EventHandler)EventHandler.Remove(_onClickResetBtn, value);
            }
        }

        /// <summary>
        /// [㉟APɑ{
        /// </summary>
        private void button10_Click(object sender, RoutedEventArgs e)
        {
            // Resets first so that handlers of onClickResetBtn already see the cleared pickers and
            // boxes.
            this.QueryReset();
            if (_onClickResetBtn != null)
                _onClickResetBtn(sender, e);
        }

        /// <summary>
        /// Czs^Set
        /// </summary>
        public int QueryReset()
        {
            // DateTime.Now is clamped to the pickers' upper end so Value never exceeds MaxDate.
            // The date pickers get today and the time pickers a one-hour window ending now, e.g.
            // at 14:30 the start is 13:30 and the end 14:30.
            DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂

            DateTime EndTime = DateTime.Now;
            if (EndTime > nowlimit)
            {
                this.StartDate.Value = nowlimit;
                this.EndDate.Value = nowlimit;
            }
            else
            {
                this.StartDate.Value = EndTime;
                this.EndDate.Value = EndTime;
            }

            SetTimeFormat(0, TimeFormat, LangType);
            SetTimeFormat(1, TimeFormat, LangType);

            if (EndTime > nowlimit)
            {
                this.StartDateTime.Value = nowlimit - TimeSpan.FromMinutes(60);
                this.EndDateTime.Value = nowlimit;
            }
            else
            {
                this.StartDateTime.Value = DateTime.Now - TimeSpan.FromMinutes(60);
                this.EndDateTime.Value = DateTime.Now;
            }

            // Search type choices kept in m_SearchType are reset through its own method, and the
            // bindings then show the reset state.
            m_SearchType.ResetType();

            // Setting IsChecked in code does not raise Click, so C_item_Click never runs here and
            // the counter is zeroed by hand to match the unchecked items.
            foreach (CamListItem item in this.listBox1.Children) item.IsChecked = false;
            nowCheckedNumC = 0;

            nowCheckedNumE = 0;

            this.chkCAllSelect.IsChecked = false;
            this.chkEAllSelect.IsChecked = false;

            return 0;
        }

        /// <summary>
        /// [㉟APɑ{
        /// </summary>
        private void btnAlarmlogReset_Click(object sender, RoutedEventArgs e)
        {
            this.QueryAlarmlogReset();
            if (_onClickResetBtn != null)
                _onClickResetBtn(sender, e);
        }

        /// <summary>
        /// Alarmlog^Û[🯼bg
        /// </summary>
        public int QueryAlarmlogReset()
        {
            // Alarm counterpart of QueryReset. Clearing chkEAllSelectAlm before EventAllCheckAlarm
            // makes it take its false branch, which unchecks all 21 alarm boxes and zeroes their
            // count.
            DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂

            DateTime EndTime = DateTime.Now;
            if (EndTime > nowlimit)
            {
                this.StartDateAlm.Value = nowlimit;
                this.EndDateAlm.Value = nowlimit;
            }
            else
            {
                this.StartDateAlm.Value = EndTime;
                this.EndDateAlm.Value = EndTime;
            }

            SetTimeFormat(2, TimeFormat, LangType);
            SetTimeFormat(3, TimeFormat, LangType);

            if (EndTime > nowlimit)
            {
                this.StartDateTimeAlm.Value = nowlimit - TimeSpan.FromMinutes(60);
                this.EndDateTimeAlm.Value = nowlimit;
            }
            else
            {
                this.StartDateTimeAlm.Value = DateTime.Now - TimeSpan.FromMinutes(60);
                this.EndDateTimeAlm.Value = DateTime.Now;
            }

            this.chkEAllSelectAlm.IsChecked = false;
            EventAllCheckAlarm();

            // Both item lists are unchecked directly and their counters zeroed, since assigning
            // IsChecked raises no Click.
            foreach (CamListItem item in this.listBoxAC.Children) item.IsChecked = false;
            foreach (CamListItem item in this.listBoxAD.Children) item.IsChecked = false;
            nowCheckedNumALC = 0;
            nowCheckedNumALD = 0;

            this.chkALCAllSelect.IsChecked = false;
            this.chkALDAllSelect.IsChecked = false;

            return 0;
        }

        /// <summary>
        /// ^Oݒɏd\́kЇlJɉꂽ_[Ǘ_[Ɍčs悤ɒ\ύXB304K
        /// </summary>
        private bool GetRedundantNDR(Dictionary<string, SearchDevice> src, ref List<SearchDevice> dst)
        {
            // Expands each device into one device per recorder history segment that overlaps its
            // range. It clears dst first and returns false only for null arguments. A device with
            // no overlapping segment passes through unchanged, and a segment whose host fails to
            // resolve is dropped.
            if (src == null || dst == null) return false;
            List<RedundantHistory> ret = new List<RedundantHistory>();
            if (ret == null) return false;

            dst.Clear();

            foreach (string key in src.Keys)
            {
                try
                {
                    SearchDevice baseDevice = src[key];

                    // ConvertTimeToUtc treats these picker-built times, whose Kind is Unspecified,
                    // as local. The segment times come back in UTC and are converted to local time
                    // below.
                    DateTime sTimeUTC = TimeZoneInfo.ConvertTimeToUtc(baseDevice.StartTime);
                    DateTime eTimeUTC = TimeZoneInfo.ConvertTimeToUtc(baseDevice.EndTime);

                    //ɑOɔeOĂ邩`FbNB		
                    ret.Clear();
                    // The key is the device address that button2_Click used as dictionary key, so
                    // history rows are matched by their MainIPA column.
                    this.FindRedundantRec((short)baseDevice.UnitID, key, sTimeUTC, eTimeUTC, ref ret);
                    if (ret.Count <= 0) { dst.Add(baseDevice); continue; }
                    //EÃ`lɂĂꍇɂ͂̃`l̐ȏǉŏ㏑
                    for (int idx = 0; idx < ret.Count; idx++)
                    {
                        // Each segment device starts from baseDevice, then gets the connection
                        // fields and times of its history row.
                        SearchDevice segmentDevice = new SearchDevice(baseDevice);
                        // sRecType 0 takes the main recorder's address, port and credentials; any
                        // other value takes the backup's. For example, two overlapping rows, one
                        // of type 0 and one of type 1, give two devices, each covering its row's
                        // span with main or backup settings.
                        segmentDevice.IPA = (ret[idx].sRecType == 0) ? ret[idx].mainIPA : ret[idx].backupIPA;
                        segmentDevice.PORT = (ret[idx].sRecType == 0) ? ret[idx].mainPort.ToString() : ret[idx].backupPort.ToString();
                        segmentDevice.StartTime = TimeZoneInfo.ConvertTimeFromUtc(ret[idx].startTime, TimeZoneInfo.Local);
                        segmentDevice.EndTime = TimeZoneInfo.ConvertTimeFromUtc(ret[idx].endTime, TimeZoneInfo.Local);
                        segmentDevice.USERNAME = (ret[idx].sRecType == 0) ? ret[idx].mainUser : ret[idx].backupUser;
                        segmentDevice.PASSWORD = (ret[idx].sRecType == 0) ? ret[idx].mainPasswd : ret[idx].backupPasswd;

                        // The resolved address goes into ResolvedIPA while IPA keeps the
                        // configured value, using the same timeout as button2_Click.
                        ClsResolveHostName rhn = new ClsResolveHostName();
                        string resolvedIP = "";
                        if (rhn.ResolveHostName(segmentDevice.IPA, TIMER_RESOLVEHOST_VAL, ref resolvedIP))
                        {
                            segmentDevice.ResolvedIPA = resolvedIP;
                            dst.Add(segmentDevice);
                        }

                        rhn = null;
                    }
                }
                catch (Exception)
                {
                    // An exception for one device clears the scratch list and moves on to the next
                    // key; devices already added stay in dst.
                    ret.Clear();
                }
            }

            ret = null;
            return true;
        }

        /// <summary>
        /// ݒ{BR[hĂB
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // EndReason is zeroed first, so a handler reading it after a successful search sees 0.
            // On failure it is set only when an onErrorEvent handler is attached.
            EndReason = 0;

            // The date comes from the date picker and the hour and minute from the time picker,
            // with seconds zeroed. A StartDate on day D and a StartDateTime of 13:45:20 give D
            // 13:45:00.
            DateTime StartTime = new DateTime(StartDate.Value.Year, StartDate.Value.Month, StartDate.Value.Day, StartDateTime.Value.Hour, StartDateTime.Value.Minute, 0);

            DateTime EndTime = new DateTime(EndDate.Value.Year, EndDate.Value.Month, EndDate.Value.Day, EndDateTime.Value.Hour, EndDateTime.Value.Minute, 0);

            int timecompareresult = EndTime.CompareTo(StartTime);
            if (0 > timecompareresult)
            {
                if (_onErrorEvent != null) { EndReason = 1; _onErrorEvent(this, e); }
                return;
            }

            // Equal times are rejected like reversed ones, both with EndReason 1.
            if (0 == timecompareresult)
            {
                if (_onErrorEvent != null) { EndReason = 1; _onErrorEvent(this, e); }
                return;
            }

            // A zero HD600 search type stops the search with EndReason 2 whatever the models of
            // the checked cameras.
            if (m_SearchType.getSearchType_HD600 == 0)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 2;
                    _onErrorEvent(this, e);
                }
                return;
            }

            ArrayList C_CamList_tmp = new ArrayList();

            foreach (CamListItem item in this.listBox1.Children)
            {
                // Only items checked true are taken; an item in the null state counts as
                // unchecked.
                if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue)
                {
                    C_CamList_tmp.Add(item);
                }
            }

            if (C_CamList_tmp.Count <= 0)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 3;
                    _onErrorEvent(this, e);
                }
                return;
            }

            //stH
            try { ASM970.Lib.OperationLog.clsCtrlOpeLog.Srh.DVREvent.Write(ASM970.Lib.OperationLog.clsCtrlOpeLog.Srh.DVREvent.OpeType.Search, false); }
            catch { }

            // Cameras whose host does not resolve within the timeout are left out without notice.
            // If none resolve, EndReason 6 follows.
            ClsResolveHostName rhn = new ClsResolveHostName();
            Dictionary<string, SearchDevice> myList = new Dictionary<string, SearchDevice>();
            foreach (CamListItem CL in C_CamList_tmp)
            {
                string resolvedIP = "";
                if (rhn.ResolveHostName(CL.IPA, TIMER_RESOLVEHOST_VAL, ref resolvedIP))
                {
                    SearchDevice device;
                    // Cameras sharing an address share one device. The first camera fixes port,
                    // credentials, model and unit, and later ones only add their channel and id.
                    bool haveDevice = myList.TryGetValue(CL.IPA, out device);
                    if (!haveDevice)
                    {
                        device = new SearchDevice();

                        device.IPA = CL.IPA;
                        device.PORT = CL.Port;
                        device.USERNAME = CL.Username;
                        device.PASSWORD = CL.Password;
                        device.DeviceType = CL.DeviceType;
                        device.UnitID = CL.UnitID;

                        // Each device gets its own copy of the table set by SetASR500CamID, taken
                        // at this point.
                        if (ASR500CamID != null) device.CameraIDASR500 = ASR500CamID.Copy();

                        device.StartTime = StartTime;
                        device.EndTime = EndTime;

                        // DeviceType picks the m_SearchType value the device searches with.
                        // Indices 1 and 2 share the HD600 value, and -1 or any unlisted index uses
                        // getSearchType_ND.
                        switch (device.DeviceType)
                        {
                            case 0 /*RT416*/: device.SearchType = m_SearchType.getSearchType_RT416; break;
                            case 1 /*HD700*/:
                            case 2 /*HD600*/: device.SearchType = m_SearchType.getSearchType_HD600; break;
                            case 3 /*HD300*/: device.SearchType = m_SearchType.getSearchType_HD300; break;
                            case 4 /*ASR500*/: device.SearchType = m_SearchType.getSearchType_ASR500; break;
                            default: device.SearchType = m_SearchType.getSearchType_ND; break;
                        }
                        device.ResolvedIPA = resolvedIP;

                        myList.Add(device.IPA, device);
                    }

                    // chnl lists each channel once, while id maps every checked camera id to its
                    // channel. For example, cameras 10 and 11 on channel 3 of one address give
                    // chnl [3] and id {10:3, 11:3}.
                    var chtmp = System.Convert.ToInt32(CL.Chnl);
                    if (device.chnl.Contains(chtmp)) device.id.Add((string)CL.Tag, chtmp);
                    else { device.chnl.Add(chtmp); device.id.Add((string)CL.Tag, chtmp); }
                }
            }
            rhn = null;

            if (myList.Count <= 0)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 6;
                    _onErrorEvent(this, e);
                }
                myList = null;
                return;
            }

            List<SearchDevice> ret = new List<SearchDevice>();

            // Segment splitting is skipped while no history is set or it has no rows. Otherwise
            // GetRedundantNDR may drop devices, and an empty result gives EndReason 6 below.
            if (backupHistory == null ||
                (backupHistory != null && backupHistory.Rows != null && backupHistory.Rows.Count == 0))
            {
                ret.AddRange(myList.Values);
            }
            else
            {
                GetRedundantNDR(myList, ref ret);
            }

            if (ret.Count() <= 0)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 6;
                    _onErrorEvent(this, e);
                }
                myList = null;
                return;
            }

            // Handlers receive a new list holding the same device objects, together with the unit
            // shown by the last show call.
            onSearchEventArg myargs = new onSearchEventArg();
            myargs.myList = new List<SearchDevice>();
            myargs.myList.AddRange(ret);
            myargs.UnitID = C_UnitID;

            //NbŒɂ
            this.button2.IsEnabled = false;
            // The search and interval buttons stay disabled once the event is raised until
            // SetPanelEnable(true) turns them back on.
            Search1H.IsEnabled = false;
            Search4H.IsEnabled = false;
            Search8H.IsEnabled = false;
            Search12H.IsEnabled = false;
            Search24H.IsEnabled = false;
            Search2D.IsEnabled = false;
            Search3D.IsEnabled = false;
            Search1W.IsEnabled = false;

            //Ro[hÔύX
            if (null != this._onSearchQuery)
            {
                this._onSearchQuery(this, myargs);
            }
            myList = null;
        }

        /// <summary>
        /// Gvg߂ɂ揬sɕύXB20161028
        /// </summary>
        private void ResultshowImage_MouseDown(object sender, MouseEventArgs e)
        {
            // Toggling runs the isResultWindowShow setter, which swaps the images and raises
            // onExpandEvent before onNotifyVisibility reports the new state and the current tab.
            isResultWindowShow = !isResultWindowShow;

            bool alarmlogMode = false;
            if (1 == this.SearchTab.SelectedIndex)
            {
                alarmlogMode = true;
            }
            bool opelogMode = false;
            if (2 == this.SearchTab.SelectedIndex)
            {
                opelogMode = true;
            }

            if (this.onNotifyVisibility != null)
            {
                this.onNotifyVisibility(sender, new VisibleChangeArgs(isResultWindowShow, alarmlogMode, opelogMode));
            }
        }

        /// <summary>
        /// gxݒL[@\eXgptB			fisplay120308
        /// </summary>
        /// <param name="mode"></param>
        public void ChangeLongMode(bool mode)
        {
            // Expanding raises onExpandEvent through the setter, puts a one-hour window ending now
            // on both the event and alarm pickers, and widens the element named main to val_width.
            // Collapsing animates back to val_base and leaves the pickers alone.
            if (mode)
            {
                isResultWindowShow = true;

                DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂
                DateTime nowdate = System.DateTime.Now;
                if (nowdate > nowlimit)
                {
                    // Both the date and the time pickers get now minus one hour, so a window
                    // crossing midnight keeps the earlier date on the start side.
                    this.StartDate.Value = nowlimit - TimeSpan.FromHours(1);
                    this.StartDateTime.Value = nowlimit - TimeSpan.FromHours(1);
                    this.EndDate.Value = nowlimit;
                    this.EndDateTime.Value = nowlimit;
                    this.StartDateAlm.Value = nowlimit - TimeSpan.FromHours(1);
                    this.StartDateTimeAlm.Value = nowlimit - TimeSpan.FromHours(1);
                    this.EndDateAlm.Value = nowlimit;
                    this.EndDateTimeAlm.Value = nowlimit;
                }
                else
                {
                    this.StartDate.Value = nowdate - TimeSpan.FromHours(1);
                    this.StartDateTime.Value = nowdate - TimeSpan.FromHours(1);
                    this.EndDate.Value = nowdate;
                    this.EndDateTime.Value = nowdate;
                    this.StartDateAlm.Value = nowdate - TimeSpan.FromHours(1);
                    this.StartDateTimeAlm.Value = nowdate - TimeSpan.FromHours(1);
                    this.EndDateAlm.Value = nowdate;
                    this.EndDateTimeAlm.Value = nowdate;
                }

                MakeAnimation(val_width);
            }
            else
            {
                isResultWindowShow = false;
                MakeAnimation(val_base);
            }
        }

        /// <summary>
        /// gxݒL[@\eXgptB			fisplay120308
        /// </summary>
        public void StartEndTimeSelecterVisibleChange(Visibility Visible)
        {
            // Applies one visibility to the eight WindowsFormsHost elements named here, which host
            // the Windows Forms pickers.
            windowsFormsHost1.Visibility = Visible;
            windowsFormsHost2.Visibility = Visible;
            windowsFormsHost3.Visibility = Visible;
            windowsFormsHost4.Visibility = Visible;

            windowsFormsHostl1.Visibility = Visible;
            windowsFormsHostl2.Visibility = Visible;
            windowsFormsHostl3.Visibility = Visible;
            windowsFormsHostl4.Visibility = Visible;
        }

        /// <summary>
        /// UŎ@{
        /// </summary>
        /// <param name="num"></param>
        private void MakeAnimation(double num)
        {
            // Animates the Width of the element named main in this control's name scope to num.
            // With no From value the animation starts at the current width, so a call made
            // mid-animation carries on from there.
            Storyboard stb = new Storyboard();
            Duration dura = new Duration(TimeSpan.FromMilliseconds(ani_time));

            // A DoubleAnimation holds its end value by default, so later local Width assignments
            // stay hidden while it remains applied.
            DoubleAnimation widthAnimation = new DoubleAnimation(num, dura);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));
            Storyboard.SetTargetName(widthAnimation, "main");
            stb.Children.Add(widthAnimation);

            widthAnimation = null;

            BeginStoryboard(stb);
            stb.Children.Clear();
            stb = null;
        }

        /// <summary>
        /// SʑItLption{
        /// </summary>
        private void btnCAllSelect_Click(object sender, RoutedEventArgs e)
        {
            // The click has already moved chkCAllSelect to its new state before CameraAllCheck
            // reads it.
            CameraAllCheck();
        }

        private void btnCAllClear_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// CxgŌ
        /// </summary>
        private void CameraAllCheck()
        {
            // A null state is forced back to false and treated as uncheck. True checks every item
            // and sets the count to AllCanCheckNumC, and false unchecks all and zeroes it.
            // Assigning IsChecked raises no Click, so C_item_Click does not count these changes
            // twice.
            bool check;
            if (!this.chkCAllSelect.IsChecked.HasValue)
            {
                this.chkCAllSelect.IsChecked = false;
                nowCheckedNumC = 0;
                check = false;
            }
            else
            if (this.chkCAllSelect.IsChecked.GetValueOrDefault() && this.chkCAllSelect.IsChecked.HasValue)
            {
                nowCheckedNumC = AllCanCheckNumC;
                check = true;
            }
            else
            {
                nowCheckedNumC = 0;
                check = false;
            }

            foreach (CamListItem CL in this.listBox1.Children) CL.IsChecked = check;
        }

        /// <summary>
        /// CxgIļ
        /// </summary>
        private void btnEAllSelect_Click(object sender, RoutedEventArgs e)
        {
            EventAllCheck();
        }

        /// <summary>
        /// CxgŌ
        /// </summary>
        private void EventAllCheck()
        {
            // Same state handling as CameraAllCheck for the nine event boxes; chkEvent_Click keeps
            // nowCheckedNumE between calls.
            bool check;
            if (!this.chkEAllSelect.IsChecked.HasValue)
            {
                this.chkEAllSelect.IsChecked = false;
                nowCheckedNumE = 0;
                check = false;
            }
            else
            if (this.chkEAllSelect.IsChecked.GetValueOrDefault() && this.chkEAllSelect.IsChecked.HasValue)
            {
                nowCheckedNumE = AllCanCheckNumE;
                check = true;
            }
            else
            {
                nowCheckedNumE = 0;
                check = false;
            }

            this.chkMAN.IsChecked = check;
            this.chkEMR.IsChecked = check;
            this.chkCAM.IsChecked = check;
            this.chkVMD.IsChecked = check;
            this.chkSCH.IsChecked = check;
            this.chkTRM.IsChecked = check;
            this.chkCMD.IsChecked = check;
            this.chkLOS.IsChecked = check;
            this.chkEVL.IsChecked = check;
        }

        /// <summary>
        /// CxgIļB
        /// </summary>
        private void btnEAllSelectAlm_Click(object sender, RoutedEventArgs e)
        {
            // Runs after the alarm select-all box has taken its new state.
            EventAllCheckAlarm();
        }

        /// <summary>
        /// CxgŌ
        /// </summary>
        private void EventAllCheckAlarm()
        {
            // Same state handling for the 21 alarm type boxes; the list of boxes set below must
            // stay in step with AllCanCheckNumALE and with the boxes AlarmLogEventCheck reads.
            bool check;
            if (!this.chkEAllSelectAlm.IsChecked.HasValue)
            {
                this.chkEAllSelectAlm.IsChecked = false;
                nowCheckedNumALE = 0;
                check = false;
            }
            else
            if (this.chkEAllSelectAlm.IsChecked.GetValueOrDefault() && this.chkEAllSelectAlm.IsChecked.HasValue)
            {
                nowCheckedNumALE = AllCanCheckNumALE;
                check = true;
            }
            else
            {
                nowCheckedNumALE = 0;
                check = false;
            }
            chkMot.IsChecked = check;
            chkIO.IsChecked = check;
            chkRS.IsChecked = check;
            chkVLA.IsChecked = check;
            chkVLC.IsChecked = check;
            chkGlA.IsChecked = check;
            chkSCC.IsChecked = check;
            chkCAC.IsChecked = check;
            chkCER.IsChecked = check;
            chkInt.IsChecked = check;
            chkOBD.IsChecked = check;
            chkCap.IsChecked = check;
            chkFace.IsChecked = check;
            chkRAD.IsChecked = check;
            chkThE.IsChecked = check;
            chkDVE.IsChecked = check;
            chkEVLAlm.IsChecked = check;
            chkFaceMatchCam.IsChecked = check;
            chkLotering.IsChecked = check;
            chkDirection.IsChecked = check;
            chkCrossLine.IsChecked = check;
        }

        /// <summary>
        /// SʑItLption@lʂɋNԂxgB
        /// </summary>
        private void btnCAllSelectCam_Click(object sender, RoutedEventArgs e)
        {
            CameraAllCheckAlarm();
        }

        /// <summary>
        /// CxgŌ
        /// </summary>
        private void CameraAllCheckAlarm()
        {
            // Same state handling for the alarm camera items, against AllCanCheckNumALC.
            bool check;
            if (!this.chkALCAllSelect.IsChecked.HasValue)
            {
                this.chkALCAllSelect.IsChecked = false;
                nowCheckedNumALC = 0;
                check = false;
            }
            else
            if (this.chkALCAllSelect.IsChecked.GetValueOrDefault() && this.chkALCAllSelect.IsChecked.HasValue)
            {
                nowCheckedNumALC = AllCanCheckNumALC;
                check = true;
            }
            else
            {
                nowCheckedNumALC = 0;
                check = false;
            }

            foreach (CamListItem CL in this.listBoxAC.Children) CL.IsChecked = check;
        }

        /// <summary>
        /// SʑItLption@lʂɋNԂxgB
        /// </summary>
        void btnCAllSelectRec_Click(object sender, RoutedEventArgs e)
        {
            RecorderAllCheckAlarm();
        }

        /// <summary>
        /// CxgŌ
        /// </summary>
        private void RecorderAllCheckAlarm()
        {
            // Same state handling for the alarm recorder items, against AllCanCheckNumALD.
            bool check;
            if (!this.chkALDAllSelect.IsChecked.HasValue)
            {
                this.chkALDAllSelect.IsChecked = false;
                nowCheckedNumALD = 0;
                check = false;
            }
            else
            if (this.chkALDAllSelect.IsChecked.GetValueOrDefault() && this.chkALDAllSelect.IsChecked.HasValue)
            {
                nowCheckedNumALD = AllCanCheckNumALD;
                check = true;
            }
            else
            {
                nowCheckedNumALD = 0;
                check = false;
            }

            foreach (CamListItem CL in this.listBoxAD.Children) CL.IsChecked = check;
        }

        /// <summary>
        /// ^Alarm log^̏ꍇɂ͕ύX
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Does nothing while the result window is collapsed, so tab changes are reported only
            // when results are on view.
            if (!this.isResultWindowShow) return;
            if (_onSearchTypeTag != null)
            {
                bool alarmlogMode = false;
                if (1 == this.SearchTab.SelectedIndex)
                {
                    alarmlogMode = true;
                }
                bool opelogMode = false;
                if (2 == this.SearchTab.SelectedIndex)
                {
                    opelogMode = true;
                }
                _onSearchTypeTag(this, new onSearchTypeTagEventArg() { isAlarmLog = alarmlogMode, isOpeLog = opelogMode });
            }
        }

        /// <summary>
        /// AlarmLog GgŔX|XBevent,4type,7type,9type,(70 event,100 - 102 event)
        /// </summary>
        private void composeAlarmList(string xmldata, int unitid, int srcType, ArrayList camlist, ArrayList dvrlist, out ArrayList almlist)
        {
            // Collects the ids of Alarm elements of one SrcType into a fresh list, tagging each
            // with unitid. Camera-sourced types keep alarms whose SrcLID is a checked camera id,
            // unit-wide types keep every alarm, and recorder-sourced types match dvrlist; type 70
            // and unlisted types give an empty list.
            almlist = new ArrayList();
            if (String.IsNullOrEmpty(xmldata)) return;
            try
            {
                XElement xmlElements = XElement.Parse(xmldata);
                // The query is deferred, so Int32.Parse runs during the foreach inside the try. A
                // missing or non-numeric SrcType throws there, and the catch returns the ids
                // gathered so far.
                var q = from n in xmlElements.Descendants("Alarm")
                        where Int32.Parse((String)n.Attribute("SrcType")) == srcType
                        select n;
                switch (srcType)
                {
                    case 0: // motion
                    case 5: // video loss(aset)
                    case 7: // scene change
                    case 8: // camera cover
                    case 9: // camera error
                    case 50: // input
                    case 51: // out break
                    case 53: // LotteringDetection;
                    case 54: // DirectionDetection;
                    case 55: // CrossLineDetection;
                        foreach (XElement item in q)
                        {
                            for (int i = 0; i < camlist.Count; i++)
                            {
                                // SrcLID is compared as text with the checked items' Tag strings,
                                // so "12" matches only "12" and not "012".
                                String srclid = (String)item.Attribute("SrcLID");
                                if (srclid.Equals((String)camlist[i]))
                                {
                                    globalAlarmid almid = new globalAlarmid();
                                    almid.alarmid = (String)item.Attribute("LogicalID");
                                    almid.unit_id = unitid;
                                    almlist.Add(almid);
                                    break;
                                }
                            }
                        }
                        break;

                    case 1: // relay
                    case 3: // video loss(recorder)
                    case 4: // video loss(camera)
                    case 6: // GlobalAlarm
                        foreach (XElement item in q)
                        {
                            globalAlarmid almid = new globalAlarmid();
                            almid.alarmid = (String)item.Attribute("LogicalID");
                            almid.unit_id = unitid;
                            almlist.Add(almid);
                        }
                        break;

                    case 70: // Face
                        break;

                    case 100: // CapChnError
                    case 101: // RAIDDiskError
                    case 102: // CHAIDDiskError
                    case 103: // HDD Error
                    case 104: // DVR ALM ErrorMassage ALM
                    case 105:
                        foreach (XElement item in q)
                        {
                            for (int i = 0; i < dvrlist.Count; i++)
                            {
                                String srclid = (String)item.Attribute("SrcLID");
                                if (srclid.Equals((String)dvrlist[i]))
                                {
                                    globalAlarmid almid = new globalAlarmid();
                                    almid.alarmid = (String)item.Attribute("LogicalID");
                                    almid.unit_id = unitid;
                                    almlist.Add(almid);
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// ^Alarm LoĞĐ_Ah{B缂ݎIAWڂZbgB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAlarmlogSearch_Click(object sender, RoutedEventArgs e)
        {
            // Collects the checked cameras and recorders, gathers matching alarm ids per unit and
            // raises onAlarmlogQuery with the time range. Equal or reversed times give EndReason
            // 4.
            DateTime StartTime = new DateTime(StartDateAlm.Value.Year, StartDateAlm.Value.Month, StartDateAlm.Value.Day, StartDateTimeAlm.Value.Hour, StartDateTimeAlm.Value.Minute, 0);

            DateTime EndTime = new DateTime(EndDateAlm.Value.Year, EndDateAlm.Value.Month, EndDateAlm.Value.Day, EndDateTimeAlm.Value.Hour, EndDateTimeAlm.Value.Minute, 0);

            int timecompareresult = EndTime.CompareTo(StartTime);
            if (0 >= timecompareresult)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 4;
                    _onErrorEvent(this, e);
                }
                return;
            }

            //stH
            try { ASM970.Lib.OperationLog.clsCtrlOpeLog.Srh.AlmLog.Write(ASM970.Lib.OperationLog.clsCtrlOpeLog.Srh.AlmLog.OpeType.Search, false); }
            catch { }

            bool Result = false;
            ArrayList globalAlarmids = new ArrayList();

            // With C_UnitID 0 every unit is searched: each unit's checked items are picked by
            // UnitID and its mode 7 alarm XML is read. A unit whose query fails or throws is
            // skipped.
            if (C_UnitID == 0)
            {
                ResultDat ret = info.getStructureList(0, 0, info.UnitID);
                if (ret.ErrorCode != -1)
                {
                    XElement xmlElements = XElement.Parse(ret.XmlData);
                    var unitlist = from n in xmlElements.Descendants("Unit") select n;
                    foreach (XElement unititem in unitlist)
                    {
                        try
                        {
                            int unitid = (int)unititem.Attribute(UNIT_ID_STR);

                            ArrayList C_CamList_tmp = new ArrayList();
                            foreach (CamListItem item in this.listBoxAC.Children)
                            {
                                if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue)
                                {
                                    if (item.UnitID == unitid) C_CamList_tmp.Add(item.Tag);
                                }
                            }

                            ArrayList C_DVRList_tmp = new ArrayList();
                            foreach (CamListItem item in this.listBoxAD.Children)
                            {
                                if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue)
                                {
                                    if (item.UnitID == unitid) C_DVRList_tmp.Add(item.Tag);
                                }
                            }

                            ResultDat ret1 = info.getStructureList(7, 0, unitid);

                            if (ret1.ErrorCode == -1) continue;

                            // Result is overwritten by each unit, but AlarmLogEventCheck's result
                            // depends only on the checked alarm boxes. It stays false when no box
                            // is checked or no unit query succeeded, and both end in EndReason 5.
                            Result = AlarmLogEventCheck(ret1.XmlData, unitid, C_CamList_tmp, C_DVRList_tmp, ref globalAlarmids);
                        }
                        catch { }
                    }
                }
            }
            else
            {
                ArrayList C_CamList_tmp = new ArrayList();
                foreach (CamListItem item in this.listBoxAC.Children)
                {
                    if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue) C_CamList_tmp.Add(item.Tag);
                }

                ArrayList C_DVRList_tmp = new ArrayList();
                foreach (CamListItem item in this.listBoxAD.Children)
                {
                    if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue) C_DVRList_tmp.Add(item.Tag);
                }

                ResultDat ret = info.getStructureList(7, 0, C_UnitID);

                // In single-unit mode a failed alarm query returns without raising onErrorEvent.
                if (ret.ErrorCode == -1) return;

                Result = AlarmLogEventCheck(ret.XmlData, C_UnitID, C_CamList_tmp, C_DVRList_tmp, ref globalAlarmids);
            }

            onAlarmlogEventArg myargs = new onAlarmlogEventArg();
            myargs.alarmid = new ArrayList();
            myargs.alarmid.AddRange(globalAlarmids);
            myargs.startTime = StartTime;
            myargs.endTime = EndTime;

            if (!Result)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 5;
                    _onErrorEvent(this, e);
                }
                return;
            }
            if (_onAlarmlogQuery != null)
            {
                this._onAlarmlogQuery(this, myargs);
            }
        }

        private bool AlarmLogEventCheck(string XmlData, int unit_id, ArrayList camlist, ArrayList dvrlist, ref ArrayList almid)
        {
            // Each checked box adds one SrcType: IO 1, RS 3, VLA 4, GlA 6, Mot 0, VLC 5, SCC 7,
            // CAC 8, CER 9, Int 50, OBD 51, Face 104, EVLAlm 105, FaceMatchCam 70, Lotering 53,
            // Direction 54, CrossLine 55, Cap 100, RAD 101, ThE 102, DVE 103. ret turns true for
            // any checked box even when no id matched.
            bool ret = false;
            ArrayList almidtemp = new ArrayList();

            if (chkIO.IsChecked.GetValueOrDefault() && chkIO.IsChecked.HasValue)
            {
                // composeAlarmList hands back a new list on every call, so AddRange appends only
                // that type's ids to the caller's list.
                composeAlarmList(XmlData, unit_id, 1, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkRS.IsChecked.GetValueOrDefault() && chkRS.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 3, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkVLA.IsChecked.GetValueOrDefault() && chkVLA.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 4, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkGlA.IsChecked.GetValueOrDefault() && chkGlA.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 6, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }

            if (chkMot.IsChecked.GetValueOrDefault() && chkMot.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 0, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkVLC.IsChecked.GetValueOrDefault() && chkVLC.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 5, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkSCC.IsChecked.GetValueOrDefault() && chkSCC.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 7, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkCAC.IsChecked.GetValueOrDefault() && chkCAC.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 8, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkCER.IsChecked.GetValueOrDefault() && chkCER.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 9, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkInt.IsChecked.GetValueOrDefault() && chkInt.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 50, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkOBD.IsChecked.GetValueOrDefault() && chkOBD.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 51, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkFace.IsChecked.GetValueOrDefault() && chkFace.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 104, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkEVLAlm.IsChecked.GetValueOrDefault() && chkEVLAlm.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 105, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkFaceMatchCam.IsChecked.GetValueOrDefault() && chkFaceMatchCam.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 70, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkLotering.IsChecked.GetValueOrDefault() && chkLotering.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 53, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkDirection.IsChecked.GetValueOrDefault() && chkDirection.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 54, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkCrossLine.IsChecked.GetValueOrDefault() && chkCrossLine.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 55, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }

            if (chkCap.IsChecked.GetValueOrDefault() && chkCap.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 100, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkRAD.IsChecked.GetValueOrDefault() && chkRAD.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 101, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkThE.IsChecked.GetValueOrDefault() && chkThE.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 102, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            if (chkDVE.IsChecked.GetValueOrDefault() && chkDVE.IsChecked.HasValue)
            {
                composeAlarmList(XmlData, unit_id, 103, camlist, dvrlist, out almidtemp);
                almid.AddRange(almidtemp);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Cancel buttonԈܗpi
        /// </summary>
        public event Action onCancelRequest;

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            if (null != onCancelRequest) onCancelRequest();
        }

        /// <summary>
        /// CxgIbŨ`FbN	200150525
        /// </summary>
        private void chkEvent_Click(object sender, RoutedEventArgs e)
        {
            // Same counting as C_item_Click for the nine event boxes, against AllCanCheckNumE and
            // chkEAllSelect.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (null != senderCheck) nowIsChecked = senderCheck.IsChecked;

            if (null != nowIsChecked && true == nowIsChecked)
            {
                this.nowCheckedNumE = this.nowCheckedNumE + 1;
                if (this.nowCheckedNumE > 0 && this.nowCheckedNumE < AllCanCheckNumE)
                {
                    chkEAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumE == AllCanCheckNumE)
                {
                    chkEAllSelect.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumE = this.nowCheckedNumE - 1;
                if (this.nowCheckedNumE > 0 && this.nowCheckedNumE < AllCanCheckNumE)
                {
                    chkEAllSelect.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumE == 0)
                {
                    chkEAllSelect.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// CxgIbŨ`FbN	200150525
        /// </summary>
        private void chkALEvent_Click(object sender, RoutedEventArgs e)
        {
            // Same counting for the 21 alarm type boxes, against AllCanCheckNumALE and
            // chkEAllSelectAlm.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (null != senderCheck) nowIsChecked = senderCheck.IsChecked;

            if (null != nowIsChecked && true == nowIsChecked)
            {
                this.nowCheckedNumALE = this.nowCheckedNumALE + 1;
                if (this.nowCheckedNumALE > 0 && this.nowCheckedNumALE < AllCanCheckNumALE)
                {
                    chkEAllSelectAlm.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumALE == AllCanCheckNumALE)
                {
                    chkEAllSelectAlm.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumALE = this.nowCheckedNumALE - 1;
                if (this.nowCheckedNumALE > 0 && this.nowCheckedNumALE < AllCanCheckNumALE)
                {
                    chkEAllSelectAlm.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumALE == 0)
                {
                    chkEAllSelectAlm.IsChecked = false;
                }
            }
        }

        #region 31204_MN0424

        /// <summary>
        /// ^Oݒ[㕄
        /// </summary>
        /// <param name="dt"></param>
        public void SetRecorderHistory(DataTable dt)
        {
            // dt must not be null. A copy is kept, so later edits to the caller's table do not
            // reach the searches. Once it has rows, button2_Click splits every event search by it.
            this.backupHistory = dt.Copy();
        }

        /// <summary>
        /// C^[o߂& NGNGXg\dĂ͂̂܂ܕԂB	20140623
        /// </summary>
        /// <param name="lUnitId"></param>
        /// <param name="MainIPA"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="outTable"></param>
        public void FindRedundantRec(short lUnitId, string MainIPA, DateTime startTime, DateTime endTime, ref DataTable outTable)
        {
            // Overload for callers who want only the table; the list is built and then discarded.
            List<RedundantHistory> outList = new List<RedundantHistory>();
            FindRedundantRec(lUnitId, MainIPA, startTime, endTime, ref outList, ref outTable);
            outList = null;
        }

        public void FindRedundantRec(short lUnitId, string MainIPA, DateTime startTime, DateTime endTime, ref List<RedundantHistory> outList)
        {
            // Overload for callers who want only the list; a scratch table is passed because the
            // core overload writes rows into outTable.
            DataTable outTable = new DataTable();
            FindRedundantRec(lUnitId, MainIPA, startTime, endTime, ref outList, ref outTable);
            outTable = null;
        }

        /// <summary>
        /// C^[ĂɏꍇɂSio椐_ύX̒Rܔڂ邽߁A		
        /// s_pAparamePJ̔ԕsЇDB					
        /// </summary>
        /// <param name="lUnitId"></param>
        /// <param name="MainIPA"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="outList"></param>
        /// <param name="outTable"></param>
        public void FindRedundantRec(short lUnitId, string MainIPA, DateTime startTime, DateTime endTime, ref List<RedundantHistory> outList, ref DataTable outTable)
        {
            // Returns the history rows of one unit and main address that overlap the range,
            // ordered by StartTime, both as RedundantHistory values and as outTable rows. It then
            // clips the first start and last end to the range, works on a copy of backupHistory,
            // and does nothing without history or with a null outList.
            if (this.backupHistory == null) return;
            DataTable tmpBackupHistory = this.backupHistory.Copy();

            if (outList == null) return;
            outList.Clear();

            // outTable is emptied and given the history columns in fixed order, with StartTime and
            // EndTime as Int64.
            if (outTable != null)
            {
                outTable.Clear();
                outTable.Columns.Clear();
                outTable.Columns.Add(UNIT_ID_STR, typeof(short));
                outTable.Columns.Add(REC_TYPE_STR, typeof(short));
                outTable.Columns.Add(REC_ID_LID_STR, typeof(Int32));
                outTable.Columns.Add(START_TIME_STR, typeof(Int64));
                outTable.Columns.Add(END_TIME_STR, typeof(Int64));
                outTable.Columns.Add(MAIN_IPA_STR, typeof(String));
                outTable.Columns.Add(MAIN_PORT_STR, typeof(short));
                outTable.Columns.Add(MAIN_USER_STR, typeof(String));
                outTable.Columns.Add(MAIN_PASSWD_STR, typeof(String));
                outTable.Columns.Add(BACKUP_IPA_STR, typeof(String));
                outTable.Columns.Add(BACKUP_PORT_STR, typeof(short));
                outTable.Columns.Add(BACKUP_USER_STR, typeof(String));
                outTable.Columns.Add(BACKUP_PASSWD_STR, typeof(String));
            }

            // Times compare as yyyyMMddHHmmss numbers, so the history columns must hold that form.
            // A row overlaps when its StartTime is no later than the search end and its EndTime no
            // earlier than the search start.
            string strSTime = startTime.ToString("yyyyMMddHHmmss");
            string strETime = endTime.ToString("yyyyMMddHHmmss");

            // Quotes in MainIPA are doubled so the address stays one string literal in the filter
            // expression, and a null address is matched as the empty string.
            string queryText = string.Format("UnitID = {0}", lUnitId.ToString()) + " AND " +
                                string.Format("(MainIPA = '{0}')", (MainIPA ?? "").Replace("'", "''")) + " AND " +
                                string.Format("StartTime <= {0} AND EndTime >= {1}", strETime, strSTime);

            // Select sorts the matches by StartTime, which the clipping below relies on to treat
            // the first row as earliest.
            DataRow[] foundRows = tmpBackupHistory.Select(queryText, START_TIME_STR);
            if (foundRows != null && foundRows.Length > 0)
            {
                foreach (DataRow row in foundRows)
                {
                    try
                    {
                        // The unboxing casts require Int64 times, short unit, type and ports and
                        // Int32 id in the history table; a row that fails any cast is skipped by
                        // the catch.
                        Int64 tmpStartTime = (Int64)row[START_TIME_STR];
                        Int64 tmpEndTime = (Int64)row[END_TIME_STR];
                        RedundantHistory tmpHistory = new RedundantHistory((short)row[UNIT_ID_STR], (short)row[REC_TYPE_STR], (Int32)row[REC_ID_LID_STR],
                            tmpStartTime.ToString(), tmpEndTime.ToString(),
                            (string)row[MAIN_IPA_STR], (short)row[MAIN_PORT_STR], (string)row[MAIN_USER_STR], (string)row[MAIN_PASSWD_STR],
                            (string)row[BACKUP_IPA_STR], (short)row[BACKUP_PORT_STR], (string)row[BACKUP_USER_STR], (string)row[BACKUP_PASSWD_STR]);

                        outList.Add(tmpHistory);

                        DataRow newRow = outTable.NewRow();
                        newRow[UNIT_ID_STR] = tmpHistory.sUnitID;
                        newRow[REC_TYPE_STR] = tmpHistory.sRecType;
                        newRow[REC_ID_LID_STR] = tmpHistory.sID;
                        newRow[START_TIME_STR] = row[START_TIME_STR];
                        newRow[END_TIME_STR] = row[END_TIME_STR];
                        newRow[MAIN_IPA_STR] = row[MAIN_IPA_STR];
                        newRow[MAIN_PORT_STR] = row[MAIN_PORT_STR];
                        newRow[MAIN_USER_STR] = row[MAIN_USER_STR];
                        newRow[MAIN_PASSWD_STR] = row[MAIN_PASSWD_STR];
                        newRow[BACKUP_IPA_STR] = row[BACKUP_IPA_STR];
                        newRow[BACKUP_PORT_STR] = row[BACKUP_PORT_STR];
                        newRow[BACKUP_USER_STR] = row[BACKUP_USER_STR];
                        newRow[BACKUP_PASSWD_STR] = row[BACKUP_PASSWD_STR];
                        outTable.Rows.Add(newRow);

                        newRow = null;
                    }
                    catch (Exception) { }
                }
            }
            foundRows = null;

            //nobe̐Ԃꍇ
            if (outList.Count <= 0) return;
            else
            {
                // Only the ends are clipped: the first start is raised to startTime and the last
                // end lowered to endTime. A search from 10:00 to 12:00 over rows 08:00-11:00 and
                // 11:00-15:00 gives 10:00-11:00 and 11:00-12:00.
                RedundantHistory tmpHistory = outList[0];
                if (tmpHistory.startTime < startTime) tmpHistory.startTime = startTime;
                // The value is stored back through the indexer, so the change reaches the list
                // whether RedundantHistory is a class or a struct.
                outList[0] = tmpHistory;

                long strtmptime;
                // The matching table cells are rewritten in the same numeric form as the history
                // columns.
                if(long.TryParse(tmpHistory.startTime.ToString("yyyyMMddHHmmss"), out strtmptime))
                    outTable.Rows[0][START_TIME_STR] = strtmptime;

                tmpHistory = outList[outList.Count - 1];
                if (endTime < tmpHistory.endTime) tmpHistory.endTime = endTime;
                outList[outList.Count - 1] = tmpHistory;
                outTable.Rows[outList.Count - 1][END_TIME_STR] = Int64.Parse(tmpHistory.endTime.ToString("yyyyMMddHHmmss"));
            }
        }

        /// <summary>
        /// DataTable@CSV
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="filePath">t@C</param>
        private void DataTable2CSV(DataTable dt, string filePath)
        {
            // Writes the column captions, then each row, as comma-separated UTF-8 text with CRLF
            // line ends, replacing any existing file.
            System.Text.Encoding utf8Enc = System.Text.Encoding.GetEncoding("utf-8");

            StreamWriter sw = new StreamWriter(filePath, false, utf8Enc);

            int columnCount = dt.Columns.Count;
            int lastColumnIndex = columnCount - 1;

            //iwb_j̏o
            int loop;
            for (loop = 0; loop < columnCount; loop++)
            {
                string fieldValue = dt.Columns[loop].Caption;

                // A field is quoted when it holds a quote, comma, CR or LF, or starts or ends with
                // a space or tab, and inner quotes are doubled, e.g. a"b is written as "a""b".
                if (fieldValue.IndexOf('"') > -1 || fieldValue.IndexOf(',') > -1 ||
                    fieldValue.IndexOf('\r') > -1 || fieldValue.IndexOf('\n') > -1 ||
                    fieldValue.StartsWith(" ") || fieldValue.StartsWith("\t") ||
                    fieldValue.EndsWith(" ") || fieldValue.EndsWith("\t"))
                {
                    if (fieldValue.IndexOf('"') > -1)
                    {
                        fieldValue = fieldValue.Replace("\"", "\"\"");
                    }
                    fieldValue = "\"" + fieldValue + "\"";
                }

                sw.Write(fieldValue);
                if (lastColumnIndex > loop) sw.Write(',');
            }
            sw.Write("\r\n");

            foreach (DataRow row in dt.Rows)
            {
                for (loop = 0; loop < columnCount; loop++)
                {
                    // DBNull writes as an empty field, and numbers and dates take the current
                    // culture's format through ToString().
                    string fieldValue = row[loop].ToString();

                    if (fieldValue.IndexOf('"') > -1 ||
                    fieldValue.IndexOf(',') > -1 ||
                    fieldValue.IndexOf('\r') > -1 ||
                    fieldValue.IndexOf('\n') > -1 ||
                    fieldValue.StartsWith(" ") ||
                    fieldValue.StartsWith("\t") ||
                    fieldValue.EndsWith(" ") ||
                    fieldValue.EndsWith("\t"))
                    {
                        if (fieldValue.IndexOf('"') > -1)
                        {
                            fieldValue = fieldValue.Replace("\"", "\"\"");
                        }
                        fieldValue = "\"" + fieldValue + "\"";
                    }
                    sw.Write(fieldValue);
                    if (lastColumnIndex > loop) sw.Write(',');
                }
                sw.Write("\r\n");
            }

            sw.Close();
        }

        /// <summary>
        /// ASR500̃`lIDݒ
        /// </summary>
        /// <param name="dt"></param>
        public void SetASR500CamID(DataTable dt)
        {
            // A copy is kept, and button2_Click copies it again into every device it builds.
            this.ASR500CamID = dt.Copy();
        }
        #endregion

        /// <summary>
        /// ݎԂ蕳pBȋǉB20131202
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchInterval_Click(object sender, RoutedEventArgs e)
        {
            // Sets a window ending now whose length is named by the clicked button's text, then
            // runs the event search at once. The date pickers are clamped the same way as in
            // QueryReset.
            DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂

            DateTime endtime = DateTime.Now;
            if (endtime > nowlimit)
            {
                this.StartDate.Value = nowlimit;
                this.EndDate.Value = nowlimit;
            }
            else
            {
                this.StartDate.Value = endtime;
                this.EndDate.Value = endtime;
            }

            SetTimeFormat(0, TimeFormat, LangType);
            SetTimeFormat(1, TimeFormat, LangType);

            int minit = 0;
            try
            {
                System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
                string st = btn.Content.ToString();
                switch (st)
                {
                    // The button text maps to minutes, e.g. "12H" gives 720 and "1W" gives 10080.
                    // The text must match exactly; anything else gives 0, a zero-length window
                    // that button2_Click normally rejects with EndReason 1.
                    case "1H": minit = 60; break;
                    case "4H": minit = 4 * 60; break;
                    case "8H": minit = 8 * 60; break;
                    case "12H": minit = 12 * 60; break;
                    case "24H": minit = 24 * 60; break;
                    case "2D": minit = 2 * 24 * 60; break;
                    case "3D": minit = 3 * 24 * 60; break;
                    case "1W": minit = 7 * 24 * 60; break;
                    default: minit = 0; break;
                }
            }
            catch { minit = 0; }

            if (endtime > nowlimit)
            {
                this.StartDateTime.Value = nowlimit - TimeSpan.FromMinutes(minit);
                this.EndDateTime.Value = nowlimit;
            }
            else
            {
                this.StartDateTime.Value = DateTime.Now - TimeSpan.FromMinutes(minit);
                this.EndDateTime.Value = DateTime.Now;
            }

            // Copying the time pickers back into the date pickers moves the start date back across
            // midnight. button2_Click takes the date only from StartDate, so a 24H window at 10:00
            // starts at 10:00 the previous day.
            this.StartDate.Value = this.StartDateTime.Value;
            this.EndDate.Value = this.EndDateTime.Value;

            // The search runs through the same checks as the search button, so failures are
            // reported the same way.
            button2_Click(sender, e);
        }

        /// <summary>
        /// ݎԂ蕳pBȋǉB20131202
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchIntervalAlm_Click(object sender, RoutedEventArgs e)
        {
            // Alarm counterpart of searchInterval_Click. An unknown label gives equal times, which
            // btnAlarmlogSearch_Click rejects with EndReason 4, and the alarm search buttons are
            // not disabled here.
            DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂

            DateTime endtime = DateTime.Now;
            if (endtime > nowlimit)
            {
                this.StartDateAlm.Value = nowlimit;
                this.EndDateAlm.Value = nowlimit;
            }
            else
            {
                this.StartDateAlm.Value = endtime;
                this.EndDateAlm.Value = endtime;
            }

            SetTimeFormat(2, TimeFormat, LangType);
            SetTimeFormat(3, TimeFormat, LangType);

            int minit = 0;
            try
            {
                System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
                string st = btn.Content.ToString();
                switch (st)
                {
                    case "1H": minit = 60; break;
                    case "4H": minit = 4 * 60; break;
                    case "8H": minit = 8 * 60; break;
                    case "12H": minit = 12 * 60; break;
                    case "24H": minit = 24 * 60; break;
                    case "2D": minit = 2 * 24 * 60; break;
                    case "3D": minit = 3 * 24 * 60; break;
                    case "1W": minit = 7 * 24 * 60; break;
                    default: minit = 0; break;
                }
            }
            catch { minit = 0; }

            if (endtime > nowlimit)
            {
                this.StartDateTimeAlm.Value = nowlimit - TimeSpan.FromMinutes(minit);
                this.EndDateTimeAlm.Value = nowlimit;
            }
            else
            {
                this.StartDateTimeAlm.Value = DateTime.Now - TimeSpan.FromMinutes(minit);
                this.EndDateTimeAlm.Value = DateTime.Now;
            }

            this.StartDateAlm.Value = this.StartDateTimeAlm.Value;
            this.EndDateAlm.Value = this.EndDateTimeAlm.Value;

            btnAlarmlogSearch_Click(sender, e);
        }

        #region operationlog

        /// <summary>
        /// yяOŌ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOpeType_Click(object sender, RoutedEventArgs e)
        {
            // Same counting as C_item_Click for the 14 operation type boxes, against
            // AllCanCheckNumOpeType and chkAllSelectOpeType.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (senderCheck != null) nowIsChecked = senderCheck.IsChecked;

            if (nowIsChecked != null && true == nowIsChecked)
            {
                this.nowCheckedNumOpeType = this.nowCheckedNumOpeType + 1;
                if (this.nowCheckedNumOpeType > 0 && this.nowCheckedNumOpeType < AllCanCheckNumOpeType)
                {
                    chkAllSelectOpeType.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumOpeType == AllCanCheckNumOpeType)
                {
                    chkAllSelectOpeType.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumOpeType = this.nowCheckedNumOpeType - 1;
                if (this.nowCheckedNumOpeType > 0 && this.nowCheckedNumOpeType < AllCanCheckNumOpeType)
                {
                    chkAllSelectOpeType.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumOpeType == 0)
                {
                    chkAllSelectOpeType.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// yяOΕ͈͑NԃBNXIBI邽ߓ̊NȂꍇ͔񓯊Ɏs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAllSelectOpeType_Click(object sender, RoutedEventArgs e)
        {
            AllCheckOpeType();
        }

        /// <summary>
        /// r^ł͈͑NԃBNXAybNrI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAllSelectOperator_Click(object sender, RoutedEventArgs e)
        {
            AllCheckOperator();
        }

        /// <summary>
        /// r^ނł͈͑NԃBNXAs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAllSelectClient_Click(object sender, RoutedEventArgs e)
        {
            AllCheckClient();
        }

        /// <summary>
        /// ODB̊J/^SwbhB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpelogSearch_Click(object sender, RoutedEventArgs e)
        {
            //ݔ͐`FbN
            DateTime StartTime = new DateTime(StartDateOpe.Value.Year, StartDateOpe.Value.Month, StartDateOpe.Value.Day, StartDateTimeOpe.Value.Hour, StartDateTimeOpe.Value.Minute, 0);

            // Equal or reversed times give EndReason 7, and no checked operation type gives
            // EndReason 8. Empty operator or client selections are no error and pass on as empty
            // lists.
            DateTime EndTime = new DateTime(EndDateOpe.Value.Year, EndDateOpe.Value.Month, EndDateOpe.Value.Day, EndDateTimeOpe.Value.Hour, EndDateTimeOpe.Value.Minute, 0);

            int timecompareresult = EndTime.CompareTo(StartTime);
            if (0 >= timecompareresult)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 7;
                    _onErrorEvent(this, e);
                }
                return;
            }

            //xr^
            bool Result = false;
            ArrayList operatorlist_tmp = new ArrayList();
            // Tags are the id texts set in showOpeLogSearchList, e.g. "12" for operator 12, not
            // the padded labels.
            foreach (OpeLogListItem item in this.listBoxOpeOperator.Children)
            {
                if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue) operatorlist_tmp.Add(item.Tag);
            }

            //xr^
            ArrayList clientlist_tmp = new ArrayList();
            foreach (OpeLogListItem item in this.listBoxOpeClient.Children)
            {
                if (item.IsChecked.GetValueOrDefault() && item.IsChecked.HasValue) clientlist_tmp.Add(item.Tag);
            }

            //xр^Cv
            ArrayList opetypelist_tmp = new ArrayList();
            Result = MakeOpeLogTypeList(ref opetypelist_tmp);

            if (!Result)
            {
                if (_onErrorEvent != null)
                {
                    EndReason = 8;
                    _onErrorEvent(this, e);
                }
                return;
            }
            // Handlers get new lists holding the collected tags and type codes, along with the
            // range built from the pickers.
            onOperationlogEventArg myargs = new onOperationlogEventArg();
            myargs.startTime = StartTime;
            myargs.endTime = EndTime;
            myargs.operatorlist = new ArrayList();
            myargs.clientlist = new ArrayList();
            myargs.opetypelist = new ArrayList();
            myargs.operatorlist.AddRange(operatorlist_tmp);
            myargs.clientlist.AddRange(clientlist_tmp);
            myargs.opetypelist.AddRange(opetypelist_tmp);
            if (onOpelogQuery != null) this.onOpelogQuery(this, myargs);

        }

        /// <summary>
        /// yяOpy^Cvݒ񐶐B
        /// </summary>
        /// <param name="opetypelist"></param>
        /// <returns></returns>
        private bool MakeOpeLogTypeList(ref ArrayList opetypelist)
        {
            // Appends the integer code of each checked type as text and returns true when at least
            // one box is checked. The list is appended to, not cleared first.
            bool ret = false;
            if (chkOpeAlm.IsChecked.GetValueOrDefault() && chkOpeAlm.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.ALM_CHG).ToString());
                ret = true;
            }
            if (chkOpeArea.IsChecked.GetValueOrDefault() && chkOpeArea.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.AREA_CHG).ToString());
                ret = true;
            }
            if (chkOpeCam.IsChecked.GetValueOrDefault() && chkOpeCam.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.CAM_OP).ToString());
                ret = true;
            }
            if (chkOpeDL.IsChecked.GetValueOrDefault() && chkOpeDL.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.DL).ToString());
                ret = true;
            }
            if (chkOpeMon.IsChecked.GetValueOrDefault() && chkOpeMon.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.MON_CHG).ToString());
                ret = true;
            }
            if (chkOpeMonS.IsChecked.GetValueOrDefault() && chkOpeMonS.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.MON_SETUP).ToString());
                ret = true;
            }
            if (chkOpeNDI.IsChecked.GetValueOrDefault() && chkOpeNDI.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.NDI).ToString());
                ret = true;
            }
            if (chkOpeOther.IsChecked.GetValueOrDefault() && chkOpeOther.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.Other).ToString());
                ret = true;
            }
            if (chkOpePlay.IsChecked.GetValueOrDefault() && chkOpePlay.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.PLAY).ToString());
                ret = true;
            }
            if (chkOpeSeq.IsChecked.GetValueOrDefault() && chkOpeSeq.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.SEQ).ToString());
                ret = true;
            }
            if (chkOpeSer.IsChecked.GetValueOrDefault() && chkOpeSer.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.SRH).ToString());
                ret = true;
            }
            if (chkOpeSetup.IsChecked.GetValueOrDefault() && chkOpeSetup.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.SETUP).ToString());
                ret = true;
            }
            if (chkOpeFace.IsChecked.GetValueOrDefault() && chkOpeFace.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.FaceAuthentication).ToString());
                ret = true;
            }
            if (chkOpePsnReg.IsChecked.GetValueOrDefault() && chkOpePsnReg.IsChecked.HasValue)
            {
                opetypelist.Add(((int)OpeType.PsnReg).ToString());
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Ԋ̇ԓbNXԂỎpBB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchIntervalOpe_Click(object sender, RoutedEventArgs e)
        {
            // Operation log counterpart of searchInterval_Click; an unknown label gives equal
            // times and EndReason 7.
            DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂

            DateTime endtime = DateTime.Now;
            if (endtime > nowlimit)
            {
                this.StartDateOpe.Value = nowlimit;
                this.EndDateOpe.Value = nowlimit;
            }
            else
            {
                this.StartDateOpe.Value = endtime;
                this.EndDateOpe.Value = endtime;
            }

            SetTimeFormat(4, TimeFormat, LangType);
            SetTimeFormat(5, TimeFormat, LangType);

            int minit = 0;
            try
            {
                System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
                string st = btn.Content.ToString();
                switch (st)
                {
                    case "1H": minit = 60; break;
                    case "4H": minit = 4 * 60; break;
                    case "8H": minit = 8 * 60; break;
                    case "12H": minit = 12 * 60; break;
                    case "24H": minit = 24 * 60; break;
                    case "2D": minit = 2 * 24 * 60; break;
                    case "3D": minit = 3 * 24 * 60; break;
                    case "1W": minit = 7 * 24 * 60; break;
                    default: minit = 0; break;
                }
            }
            catch { minit = 0; }

            if (endtime > nowlimit)
            {
                this.StartDateTimeOpe.Value = nowlimit - TimeSpan.FromMinutes(minit);
                this.EndDateTimeOpe.Value = nowlimit;
            }
            else
            {
                this.StartDateTimeOpe.Value = DateTime.Now - TimeSpan.FromMinutes(minit);
                this.EndDateTimeOpe.Value = DateTime.Now;
            }

            this.StartDateOpe.Value = this.StartDateTimeOpe.Value;
            this.EndDateOpe.Value = this.EndDateTimeOpe.Value;

            btnOpelogSearch_Click(sender, e);
        }

        /// <summary>
        /// { ٤vP{^̗e,,,
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartDateOpe_CloseUp(object sender, EventArgs e)
        {
            SetTimeFormat(4, TimeFormat, LangType);
        }

        /// <summary>
        /// { ٤vP{^̗e,,,
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndDateOpe_CloseUp(object sender, EventArgs e)
        {
            SetTimeFormat(5, TimeFormat, LangType);
        }

        /// <summary>
        /// {^B
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpelogReset_Click(object sender, RoutedEventArgs e)
        {
            this.QueryOpelogReset();
            if (_onClickResetBtn != null)
                _onClickResetBtn(sender, e);
        }

        /// <summary>
        /// ODB^Û[🯼bg
        /// </summary>
        public int QueryOpelogReset()
        {
            // Operation log counterpart of QueryReset. Clearing chkAllSelectOpeType before
            // AllCheckOpeType makes it uncheck all 14 type boxes, and operator and client items
            // are unchecked directly with their counters zeroed.
            DateTime nowlimit = new System.DateTime(2034, 12, 31, 23, 59, 59); //l߂

            DateTime EndTime = DateTime.Now;
            if (EndTime > nowlimit)
            {
                this.StartDateOpe.Value = nowlimit;
                this.EndDateOpe.Value = nowlimit;
            }
            else
            {
                this.StartDateOpe.Value = EndTime;
                this.EndDateOpe.Value = EndTime;
            }

            SetTimeFormat(4, TimeFormat, LangType);
            SetTimeFormat(5, TimeFormat, LangType);

            if (EndTime > nowlimit)
            {
                this.StartDateTimeOpe.Value = nowlimit - TimeSpan.FromMinutes(60);
                this.EndDateTimeOpe.Value = nowlimit;
            }
            else
            {
                this.StartDateTimeOpe.Value = DateTime.Now - TimeSpan.FromMinutes(60);
                this.EndDateTimeOpe.Value = DateTime.Now;
            }

            this.chkAllSelectOpeType.IsChecked = false;
            AllCheckOpeType();

            foreach (OpeLogListItem item in this.listBoxOpeOperator.Children) item.IsChecked = false;
            foreach (OpeLogListItem item in this.listBoxOpeClient.Children) item.IsChecked = false;
            nowCheckedNumOpeOperator = 0;
            nowCheckedNumOpeClient = 0;

            this.chkAllSelectOperator.IsChecked = false;
            this.chkAllSelectClient.IsChecked = false;

            return 0;
        }

        /// <summary>
        /// Operation type all select
        /// </summary>
        private void AllCheckOpeType()
        {
            // Same state handling as CameraAllCheck for the 14 type boxes; the boxes set below
            // must match those MakeOpeLogTypeList reads.
            bool check;
            if (!this.chkAllSelectOpeType.IsChecked.HasValue)
            {
                this.chkAllSelectOpeType.IsChecked = false;
                nowCheckedNumOpeType = 0;
                check = false;
            }
            else
            if (this.chkAllSelectOpeType.IsChecked.GetValueOrDefault() && this.chkAllSelectOpeType.IsChecked.HasValue)
            {
                nowCheckedNumOpeType = AllCanCheckNumOpeType;
                check = true;
            }
            else
            {
                nowCheckedNumOpeType = 0;
                check = false;
            }

            chkOpeAlm.IsChecked = check;
            chkOpeArea.IsChecked = check;
            chkOpeCam.IsChecked = check;
            chkOpeDL.IsChecked = check;
            chkOpeMon.IsChecked = check;
            chkOpeMonS.IsChecked = check;
            chkOpeNDI.IsChecked = check;
            chkOpeOther.IsChecked = check;
            chkOpePlay.IsChecked = check;
            chkOpeSeq.IsChecked = check;
            chkOpeSer.IsChecked = check;
            chkOpeSetup.IsChecked = check;
            chkOpeFace.IsChecked = check;
            chkOpePsnReg.IsChecked = check;
        }

        /// <summary>
        /// ݎIr^ῶXg̏@\N
        /// </summary>
        /// <param name="unit_id"></param>
        /// <returns></returns>
        public int showOpeLogSearchList(short unit_id)
        {
            // Rebuilds the operator list from mode 10 and the client list from mode 16 for
            // unit_id, returning -1 only when info is null. A failed query leaves that list empty
            // with a total of 0 while the other is still built.
            if (info == null) return -1;
            nowCheckedNumOpeOperator = 0;
            nowCheckedNumOpeClient = 0;
            if (OpeOperatorList != null)
            {
                foreach (OpeLogListItem item in OpeOperatorList)
                {
                    item.Click -= new RoutedEventHandler(chkOpeOperatorList_item_Click);
                    listBoxOpeOperator.Children.Remove(item);
                }
            }
            if (OpeClientList != null)
            {
                foreach (OpeLogListItem item in OpeClientList)
                {
                    item.Click -= new RoutedEventHandler(chkOpeClientList_item_Click);
                    listBoxOpeClient.Children.Remove(item);
                }
            }
            AllCanCheckNumOpeOperator = 0;

            //r^
            ResultDat ret = info.getStructureList(10, 0, unit_id);


            if (ret.ErrorCode != -1)
            {
                XElement xmlElements = XElement.Parse(ret.XmlData);
                var Operatorlist = from n in xmlElements.Descendants("Operator") select n;
                // The array is sized for every Operator element, then shrunk to the items kept. An
                // element whose OperatorID is missing, non-numeric or 0 is skipped, because
                // TryParse leaves parsedId at 0 on failure.
                OpeOperatorList = new OpeLogListItem[Operatorlist.Count()];
                int counter = 0;
                foreach (XElement item in Operatorlist)
                {
                    try
                    {
                        String OperatorID = (String)item.Attribute("OperatorID");
                        String OperatorName = (String)item.Attribute("OpeName");
                        OpeLogListItem newitem = new OpeLogListItem();

                        int parsedId = 0;
                        int.TryParse(OperatorID, out parsedId);
                        if (parsedId != 0)
                        {
                            newitem.any_id = parsedId;
                            newitem.any_name = OperatorName;

                            // Operator ids are padded to five digits, e.g. 7 gives "00007"
                            // followed by the name. The tooltip repeats the label for names too
                            // long for the fixed width.
                            newitem.Content = newitem.any_id.ToString("00000") + " " + newitem.any_name;
                            newitem.ToolTip = newitem.Content;
                            newitem.Tag = newitem.any_id.ToString();

                            try
                            {
                                newitem.Style = (Style)this.FindResource("SearchCameratem2");
                            }
                            catch (System.Windows.ResourceReferenceKeyNotFoundException)
                            {
                                newitem.Foreground = Brushes.White;
                                newitem.BorderBrush = Brushes.DarkGray;
                                newitem.FontSize = 14;
                                newitem.Height = 16;
                                newitem.HorizontalAlignment = HorizontalAlignment.Left;
                                newitem.VerticalAlignment = VerticalAlignment.Top;
                            }
                            newitem.Width = val_OperatorListItemWidth;
                            newitem.Click += new RoutedEventHandler(chkOpeOperatorList_item_Click);
                            listBoxOpeOperator.Children.Add(newitem);
                            OpeOperatorList[counter] = newitem;
                            counter++;
                        }
                        newitem = null;
                    }
                    catch (Exception)
                    { }
                }
                // Array.Resize trims the unused tail, so the array holds exactly the items added
                // to listBoxOpeOperator.
                Array.Resize(ref OpeOperatorList, counter);
                AllCanCheckNumOpeOperator = counter;
            }

            //ݎIr^ނ̌JԂݒB
            AllCanCheckNumOpeClient = 0;

            ResultDat ret2 = info.getStructureList(16, 0, unit_id);
            if (ret2.ErrorCode != -1)
            {
                XElement xmlElements = XElement.Parse(ret2.XmlData);
                var Clientlist = from n in xmlElements.Descendants("Controller") select n;
                OpeClientList = new OpeLogListItem[Clientlist.Count()];
                int counter = 0;
                foreach (XElement item in Clientlist)
                {
                    try
                    {
                        String ClientID = (String)item.Attribute("CtrlID");
                        String ClientName = (String)item.Attribute("CtrlName");
                        OpeLogListItem newitem = new OpeLogListItem();

                        int parsedId = 0;
                        int.TryParse(ClientID, out parsedId);

                        if (parsedId != 0)
                        {
                            newitem.any_id = parsedId;
                            newitem.any_name = ClientName;

                            // Client ids pad only to two digits, so 5 gives "05" and 123 stays
                            // "123".
                            newitem.Content = newitem.any_id.ToString("00") + " " + newitem.any_name;
                            newitem.ToolTip = newitem.Content;
                            newitem.Tag = newitem.any_id.ToString();

                            try
                            {
                                newitem.Style = (Style)this.FindResource("SearchCameratem2");
                            }
                            catch (System.Windows.ResourceReferenceKeyNotFoundException)
                            {
                                newitem.Foreground = Brushes.White;
                                newitem.BorderBrush = Brushes.DarkGray;
                                newitem.FontSize = 14;
                                newitem.Height = 16;
                                newitem.HorizontalAlignment = HorizontalAlignment.Left;
                                newitem.VerticalAlignment = VerticalAlignment.Top;
                            }
                            newitem.Width = val_ClientListItemWidth;
                            newitem.Click += new RoutedEventHandler(chkOpeClientList_item_Click);
                            listBoxOpeClient.Children.Add(newitem);
                            OpeClientList[counter] = newitem;
                            counter++;
                        }
                        newitem = null;
                    }
                    catch (Exception)
                    { }

                }
                Array.Resize(ref OpeClientList, counter);
                AllCanCheckNumOpeClient = counter;
            }

            return 0;
        }

        /// <summary>
        /// ^ꗗ̑SINM{B
        /// </summary>
        private void AllCheckOperator()
        {
            // Same state handling as CameraAllCheck for the operator items, against
            // AllCanCheckNumOpeOperator.
            bool check;
            if (!this.chkAllSelectOperator.IsChecked.HasValue)
            {
                this.chkAllSelectOperator.IsChecked = false;
                nowCheckedNumOpeOperator = 0;
                check = false;
            }
            else
            if (this.chkAllSelectOperator.IsChecked.GetValueOrDefault() && this.chkAllSelectOperator.IsChecked.HasValue)
            {
                nowCheckedNumOpeOperator = AllCanCheckNumOpeOperator;
                check = true;
            }
            else
            {
                nowCheckedNumOpeOperator = 0;
                check = false;
            }

            foreach (OpeLogListItem item in this.listBoxOpeOperator.Children) item.IsChecked = check;
        }

        /// <summary>
        /// ^ނꗗ̑SINM{B
        /// </summary>
        private void AllCheckClient()
        {
            // Same state handling as CameraAllCheck for the client items, against
            // AllCanCheckNumOpeClient.
            bool check;
            if (!this.chkAllSelectClient.IsChecked.HasValue)
            {
                this.chkAllSelectClient.IsChecked = false;
                nowCheckedNumOpeClient = 0;
                check = false;
            }
            else
            if (this.chkAllSelectClient.IsChecked.GetValueOrDefault() && this.chkAllSelectClient.IsChecked.HasValue)
            {
                nowCheckedNumOpeClient = AllCanCheckNumOpeClient;
                check = true;
            }
            else
            {
                nowCheckedNumOpeClient = 0;
                check = false;
            }

            foreach (OpeLogListItem item in this.listBoxOpeClient.Children) item.IsChecked = check;
        }

        /// <summary>
        /// r^[Ő@\N
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOpeOperatorList_item_Click(object sender, RoutedEventArgs e)
        {
            // Same counting as C_item_Click for operator items, against AllCanCheckNumOpeOperator
            // and chkAllSelectOperator.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (senderCheck != null) nowIsChecked = senderCheck.IsChecked;

            if (nowIsChecked != null && true == nowIsChecked)
            {
                this.nowCheckedNumOpeOperator = this.nowCheckedNumOpeOperator + 1;
                if (this.nowCheckedNumOpeOperator > 0 && this.nowCheckedNumOpeOperator < AllCanCheckNumOpeOperator)
                {
                    chkAllSelectOperator.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumOpeOperator == AllCanCheckNumOpeOperator)
                {
                    chkAllSelectOperator.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumOpeOperator = this.nowCheckedNumOpeOperator - 1;
                if (this.nowCheckedNumOpeOperator > 0 && this.nowCheckedNumOpeOperator < AllCanCheckNumOpeOperator)
                {
                    chkAllSelectOperator.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumOpeOperator == 0)
                {
                    chkAllSelectOperator.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// ^ނŐ@\N
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOpeClientList_item_Click(object sender, RoutedEventArgs e)
        {
            // Same counting as C_item_Click for client items, against AllCanCheckNumOpeClient and
            // chkAllSelectClient.
            CheckBox senderCheck = sender as CheckBox;
            bool? nowIsChecked = null;
            if (senderCheck != null) nowIsChecked = senderCheck.IsChecked;

            if (nowIsChecked != null && true == nowIsChecked)
            {
                this.nowCheckedNumOpeClient = this.nowCheckedNumOpeClient + 1;
                if (this.nowCheckedNumOpeClient > 0 && this.nowCheckedNumOpeClient < AllCanCheckNumOpeClient)
                {
                    chkAllSelectClient.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumOpeClient == AllCanCheckNumOpeClient)
                {
                    chkAllSelectClient.IsChecked = true;
                    return;
                }
            }
            else if (nowIsChecked == false)
            {
                this.nowCheckedNumOpeClient = this.nowCheckedNumOpeClient - 1;
                if (this.nowCheckedNumOpeClient > 0 && this.nowCheckedNumOpeClient < AllCanCheckNumOpeClient)
                {
                    chkAllSelectClient.IsChecked = null;
                    return;
                }
                else if (this.nowCheckedNumOpeClient == 0)
                {
                    chkAllSelectClient.IsChecked = false;
                }
            }
        }
        #endregion
    }
}
