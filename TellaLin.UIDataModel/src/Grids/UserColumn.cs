namespace TellaLin.UIDataModel.Grids
{
    /// <summary>
    /// Represents the columns in the user management grid.
    /// </summary>
    public enum UserColumn
    {
        /// <summary>The logon user name column.</summary>
        LogonName = 0,
        /// <summary>The logon password column.</summary>
        Md5PassHash = 1,
        /// <summary>Full name of the user.</summary>
        UserName = 2,
        /// <summary>The user rights column.</summary>
        Rights = 3,
        /// <summary>The is self employed column.</summary>
        IsSelfEmployed = 4,
        /// <summary>The is overtime restricted column.</summary>
        IsOvertimeRestricted = 5,
        /// <summary>The is overtime paid column.</summary>
        IsOvertimePaid = 6,
        /// <summary>The previous overtime column.</summary>
        PreviousOvertime = 7,
        /// <summary>The previous sick days.</summary>
        PreviousSickDays = 8,
        /// <summary>The default begin of work column.</summary>
        DefaultBeginOfWork = 9,
    }
}
