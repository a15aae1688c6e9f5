using System.Windows.Controls;

namespace ASM970.control.GUI.SPanel
{
    /// <summary>
    /// A camera or recorder in the panel's lists, with the connection of its recorder.
    /// </summary>
    public class CamListItem : CheckBox
    {
        public string IPA;
        public string Port;
        public string Username;
        public string Password;
        public string Chnl;
        /// <summary>
        /// Index into the panel's SearchTargetType, -1 when the model did not match.
        /// </summary>
        public int DeviceType;
        public int UnitID;
    }

    /// <summary>
    /// An operator or client in the operation log lists.
    /// </summary>
    public class OpeLogListItem : CheckBox
    {
        public int any_id;
        public string any_name;
    }
}
