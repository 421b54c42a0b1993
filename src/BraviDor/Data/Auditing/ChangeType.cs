namespace BraviDor.Data.Auditing
{
    /// <summary>
    /// Actions on managed computers that leave an auditing record.
    /// </summary>
    public enum ChangeType
    {
        EnableLogons,
        DisableLogons,
        SetDrainLogons,
        Reboot,
        RunBackgoundConfig
    }
}
