namespace ASM970.Lib.OperationLog
{
    /// <summary>
    /// Operation types of the operation log.
    /// </summary>
    public enum OpeType
    {
        AREA_CHG,
        MON_CHG,
        CAM_OP,
        ALM_CHG,
        SEQ,
        SRH,
        DL,
        PLAY,
        SETUP,
        MON_SETUP,
        NDI,
        FaceAuthentication,
        PsnReg,
        Other,
    }
}
