using System.Drawing;

namespace TellaLin.UIDataModel.Settings
{
    /// <summary>
    /// The interface for a Studio Settings.
    /// </summary>
    public interface IRegTpStudioSettings
    {
        /// <summary>
        /// TellaLin Title Text for the Titlebar and Systray for AddEntry, RemoveEntry,
        /// EditEntry and TpProject.
        /// </summary>
        string TitleText { get; set; }

        /// <summary>
        /// Wanted Password for Closing the TP-Project.
        /// </summary>
        string PasswordForClosing { get; set; }

        /// <summary>
        /// Anonymize User Informations for Security (Not to see Data from Users in TpProject).
        /// </summary>
        bool AnonymizeUserInformations { get; set; }
        
        /// <summary>
        /// Title Font.
        /// </summary>
        Font TitleFont { get; set; }
        
        /// <summary>
        /// Title Font Color.
        /// </summary>
        Color TitleFontColor { get; set; }
        
        /// <summary>
        /// Subtitle Font.
        /// </summary>
        Font SubTitleFont { get; set; }
        
        /// <summary>
        /// Subtitle Font Color.
        /// </summary>
        Color SubTitleFontColor { get; set; }
        
        /// <summary>
        /// Info Font.
        /// </summary>
        Font InfoFont { get; set; }
        
        /// <summary>
        /// Info Font Color.
        /// </summary>
        Color InfoFontColor { get; set; }
        
        /// <summary>
        /// Text Font.
        /// </summary>
        Font TextFont { get; set; }
        
        /// <summary>
        /// Text Font Color.
        /// </summary>
        Color TextFontColor { get; set; }

        /// <summary>
        /// Size of the TpManager window.
        /// </summary>
        Size TpStudioWindowSize { get; set; }

        /// <summary>
        /// TpManager Window sizeable (Boole value).
        /// </summary>
        bool TpStudioWindowSizeable { get; set; }

        /// <summary>
        /// TpManager Window FullScreen (Boole value).
        /// </summary>
        bool TpStudioWindowFullScreen { get; set; }

        /// <summary>
        /// Path and Name of the Splashscreen Picture.
        /// </summary>
        string TpStudioWindowBackground { get; set; }

        /// <summary>
        /// Size of the TpProject window.
        /// </summary>
        Size TpProjectWindowSize { get; set; }

        /// <summary>
        /// TpProject Window sizeable (Boole value).
        /// </summary>
        bool TpProjectWindowSizeable { get; set; }

        /// <summary>
        /// Path and Name of the Splashscreen Picture.
        /// </summary>
        string TpProjectWindowBackground { get; set; }

    }
}
