using System.ComponentModel;
using TellaLin.Dao;
using TellaLin.Utils;

namespace TellaLin.CommonDialogs.Core
{
	/// <summary>
	/// A moveable form working on a database: the dialogs set the connection they use.
	/// </summary>
	public class MoveableTellaLinForm : MoveableForm
	{
		/// <summary>Creates a form reading the texts named after its assembly.</summary>
		public MoveableTellaLinForm()
		{
		}

		/// <summary>Creates a form reading the texts of the given name.</summary>
		public MoveableTellaLinForm(string localizationSource) : base(localizationSource)
		{
		}

		/// <summary>The database connection the form works on.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITellaLinConnection Connection { get; set; }
	}
}
