namespace TellaLin.UIDataModel.Grids
{
    /// <summary>
    /// Represents the columns of the time sheet.
    /// </summary>
    public enum TimeSheetColumn
    {
        /// <summary>Date</summary>
        Date = 0,
        /// <summary>Day</summary>
        Day = 1,
        /// <summary>Paid</summary>
        Paid = 2,
        /// <summary>Task</summary>
        Task = 3,
        /// <summary>Project</summary>
        Project = 4,
        /// <summary>Start</summary>
        Start = 5,
        /// <summary>End</summary>
        End = 6,
        /// <summary>Worktime</summary>
        Worktime = 7,
        /// <summary>Break</summary>
        Break = 8,
        /// <summary>Leave</summary>
        Leave = 9,
        /// <summary>Overtime</summary>
        Overtime = 10,
        /// <summary>Sick</summary>
        Sick = 11,
        /// <summary>Journey</summary>
        Journey = 12,
    }
}
