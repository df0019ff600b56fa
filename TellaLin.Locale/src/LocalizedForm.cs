using System.ComponentModel;
using System.Windows.Forms;
using PrilaVia.Windows;

namespace TellaLin.Locale
{
	/// <summary>
	/// A form that reads its texts through a localization reader. Its source is the name of
	/// the texts; unless given, the name of the assembly that holds the form.
	/// </summary>
	public class LocalizedForm : Form
	{
		private string localizationSource;

		/// <summary>Creates a form reading the texts named after its assembly.</summary>
		public LocalizedForm()
		{
		}

		/// <summary>Creates a form reading the texts of the given name.</summary>
		public LocalizedForm(string localizationSource)
		{
			this.localizationSource = localizationSource;
		}

		/// <summary>The name of the texts the form reads.</summary>
		[Browsable(false)]
		public virtual string LocalizationSource
		{
			get { return this.localizationSource ?? this.GetType().Assembly.GetName().Name; }
			set { this.localizationSource = value; }
		}

		/// <summary>The reader of the form's texts.</summary>
		[Browsable(false)]
		public ReadLocalization Reader
		{
			get { return Localization.Singleton.GetReader(this.LocalizationSource); }
		}
	}

	/// <summary>
	/// A user control that reads its texts through a localization reader. Its source is the
	/// name of the texts; unless given, the name of the assembly that holds the control.
	/// </summary>
	public class LocalizedControl : UserControl
	{
		private string localizationSource;

		/// <summary>Creates a control reading the texts named after its assembly.</summary>
		public LocalizedControl()
		{
		}

		/// <summary>Creates a control reading the texts of the given name.</summary>
		public LocalizedControl(string localizationSource)
		{
			this.localizationSource = localizationSource;
		}

		/// <summary>The name of the texts the control reads.</summary>
		[Browsable(false)]
		public virtual string LocalizationSource
		{
			get { return this.localizationSource ?? this.GetType().Assembly.GetName().Name; }
			set { this.localizationSource = value; }
		}

		/// <summary>The reader of the control's texts.</summary>
		[Browsable(false)]
		public ReadLocalization Reader
		{
			get { return Localization.Singleton.GetReader(this.LocalizationSource); }
		}
	}
}
