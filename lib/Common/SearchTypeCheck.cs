/*
 * Nine event-type flags are held as properties whose setters all go through SetType, which stores
 * the value and raises PropertyChanged with the property's name only on a real change. The five
 * per-model mask properties all call getSearchType, which ORs one bit per set flag into an int, so
 * every model gets the same mask. ResetType clears the flags through those setters, so listeners
 * hear of each flag that was set.
 */
using System.ComponentModel;

namespace ASM970.Lib.Common
{
    /// <summary>
    /// The event types checked on the event search tab, one property for each checkbox, and the
    /// search type masks made from them.
    /// </summary>
    public class SearchTypeCheck : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region type
        /// <summary>
        /// Backing fields start false, so a new instance gives mask 0.
        /// </summary>
        private bool _MAN;
        public bool MAN { get { return _MAN; } set { SetType(ref _MAN, value, "MAN"); } }
        private bool _EMR;
        public bool EMR { get { return _EMR; } set { SetType(ref _EMR, value, "EMR"); } }
        private bool _CAM;
        public bool CAM { get { return _CAM; } set { SetType(ref _CAM, value, "CAM"); } }
        private bool _VMD;
        public bool VMD { get { return _VMD; } set { SetType(ref _VMD, value, "VMD"); } }
        private bool _EVL;
        public bool EVL { get { return _EVL; } set { SetType(ref _EVL, value, "EVL"); } }
        private bool _SCH;
        public bool SCH { get { return _SCH; } set { SetType(ref _SCH, value, "SCH"); } }
        private bool _TRM;
        public bool TRM { get { return _TRM; } set { SetType(ref _TRM, value, "TRM"); } }
        private bool _CMD;
        public bool CMD { get { return _CMD; } set { SetType(ref _CMD, value, "CMD"); } }
        private bool _LOS;
        public bool LOS { get { return _LOS; } set { SetType(ref _LOS, value, "LOS"); } }
        #endregion

        #region search type
        /// <summary>
        /// One bit for each checked type, 0 when none is checked. The models take the same mask.
        /// </summary>
        public int getSearchType_RT416 { get { return getSearchType(); } }
        public int getSearchType_HD600 { get { return getSearchType(); } }
        public int getSearchType_HD300 { get { return getSearchType(); } }
        public int getSearchType_ASR500 { get { return getSearchType(); } }
        public int getSearchType_ND { get { return getSearchType(); } }

        private int getSearchType()
        {
            // Bits run from 0x001 for MAN to 0x100 for LOS, nine in all; for example, EMR and VMD
            // checked gives 0x002 | 0x008 = 0x00A, which is 10.
            int type = 0;
            if (MAN) type |= 0x001;
            if (EMR) type |= 0x002;
            if (CAM) type |= 0x004;
            if (VMD) type |= 0x008;
            if (EVL) type |= 0x010;
            if (SCH) type |= 0x020;
            if (TRM) type |= 0x040;
            if (CMD) type |= 0x080;
            if (LOS) type |= 0x100;
            return type;
        }
        #endregion

        /// <summary>
        /// Clears every type.
        /// </summary>
        public void ResetType()
        {
            // Goes through the setters rather than the fields, so PropertyChanged is raised in
            // this order for each flag that was true, and not for one already false.
            MAN = false;
            EMR = false;
            CAM = false;
            VMD = false;
            EVL = false;
            SCH = false;
            TRM = false;
            CMD = false;
            LOS = false;
        }

        private void SetType(ref bool field, bool value, string name)
        {
            // Returning early on an unchanged value keeps PropertyChanged quiet for a no-op set,
            // such as setting MAN false while it is already false.
            if (field == value) return;
            field = value;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
