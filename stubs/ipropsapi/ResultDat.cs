// Stand-in for the center server's result type: the server cannot be had here.

namespace ASM970.Lib.ipropsapi
{
    /// <summary>
    /// A center server answer: ErrorCode -1 on failure, and the answer's XML text.
    /// </summary>
    public class ResultDat
    {
        public int ErrorCode;
        public string XmlData;
    }
}
