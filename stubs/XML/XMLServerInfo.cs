// Stand-in for the center server connection: the server cannot be had here. It answers the
// structure lists from files in a folder instead.

using System.IO;
using ASM970.Lib.ipropsapi;

namespace ASM970.Lib.XML
{
    /// <summary>
    /// Answers getStructureList with the text of &lt;listType&gt;_&lt;unitId&gt;.xml in its folder.
    /// The lists the panel asks for are 0 Unit, 4 Camera, 5 Recorder, 7 Alarm, 10 Operator and
    /// 16 Controller.
    /// </summary>
    public class XMLServerInfo
    {
        private readonly string folder;

        /// <summary>
        /// The unit this client belongs to.
        /// </summary>
        public short UnitID;

        /// <summary>
        /// Whether the operation log may be searched.
        /// </summary>
        public bool IsOpeLogSearch;

        public XMLServerInfo(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// ErrorCode 0 with the file's text, or ErrorCode -1 when there is no such file.
        /// </summary>
        public ResultDat getStructureList(int listType, int sub, int unitId)
        {
            ResultDat ret = new ResultDat();
            string path = Path.Combine(folder, listType + "_" + unitId + ".xml");
            if (!File.Exists(path))
            {
                ret.ErrorCode = -1;
                return ret;
            }
            ret.XmlData = File.ReadAllText(path);
            return ret;
        }
    }
}
