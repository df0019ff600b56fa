namespace TellaLin.UIDataModel.Clipboard
{
    /// <summary>
    /// Represents the clipboard command stored in the database.
    /// </summary>
    public enum ClipboardCommand
    {
        /// <summary>No command to execute.</summary>
        None = 0,
        /// <summary>Command that indicates that entries have been moved to the clipboard.</summary>
        Move = 1,
        /// <summary>Command that indicates that entries have been copied to the clipboard.</summary>
        Copy = 2,
    }
}
