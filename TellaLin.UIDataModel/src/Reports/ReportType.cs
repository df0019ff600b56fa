namespace TellaLin.UIDataModel.Reports
{
    /// <summary>
    /// Represents the available report types.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// The values are set explicitly and may be stored, so keep them fixed.
        /// </summary>
        UserBased = 0,
        ProjectBased = 1,
        SummaryBased = 2,
        SummaryDetailBased = 3,
    }
}
