using System;
using System.Collections.Generic;
using System.Data;

namespace ASM970.Lib.Common
{
    /// <summary>
    /// One recorder to search: its connection, the channels and cameras asked for, and the time range.
    /// </summary>
    public class SearchDevice
    {
        public string IPA;
        public string PORT;
        public string USERNAME;
        public string PASSWORD;
        /// <summary>
        /// The address that IPA resolved to.
        /// </summary>
        public string ResolvedIPA;

        /// <summary>
        /// Index into the panel's SearchTargetType, -1 when the model did not match.
        /// </summary>
        public int DeviceType;
        public int UnitID;
        public int SearchType;

        public DateTime StartTime;
        public DateTime EndTime;

        public DataTable CameraIDASR500;

        /// <summary>
        /// Channel numbers to search, each once.
        /// </summary>
        public List<int> chnl = new List<int>();
        /// <summary>
        /// Camera tag to channel number.
        /// </summary>
        public Dictionary<string, int> id = new Dictionary<string, int>();

        public SearchDevice()
        {
        }

        /// <summary>
        /// Copies every member. The list, dictionary and table are copies of their own, so the copy
        /// can be changed without changing the source.
        /// </summary>
        public SearchDevice(SearchDevice src)
        {
            IPA = src.IPA;
            PORT = src.PORT;
            USERNAME = src.USERNAME;
            PASSWORD = src.PASSWORD;
            ResolvedIPA = src.ResolvedIPA;
            DeviceType = src.DeviceType;
            UnitID = src.UnitID;
            SearchType = src.SearchType;
            StartTime = src.StartTime;
            EndTime = src.EndTime;
            CameraIDASR500 = (src.CameraIDASR500 != null) ? src.CameraIDASR500.Copy() : null;
            chnl = new List<int>(src.chnl);
            id = new Dictionary<string, int>(src.id);
        }
    }
}
