namespace TellaLin.UIDataModel.Settings
{
    /// <summary>
    /// The interface for the client Settings.
    /// </summary>
    public interface IRegTpClientSettings
    {
        /// <summary>
        /// Shows the "Goodbye!" dialog upon client closing.
        /// </summary>
        bool AskOnClose { get; set; }

        /// <summary>
        /// Reportname for create standard reportname.
        /// For example standard report for a summary report with Anonymity could be 'ReportSummaryAnonymity'.
        /// </summary>
        string StandardReport { get; set; }

    }
}
