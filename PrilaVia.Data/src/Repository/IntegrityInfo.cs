namespace PrilaVia.Data.Repository
{
	/// <summary>
	/// A finding of a database integrity check.
	/// </summary>
	public class IntegrityInfo
	{
	}
}
