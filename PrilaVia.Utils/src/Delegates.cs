namespace PrilaVia.Utils
{
	/// <summary>
	/// A method without arguments and result.
	/// </summary>
	public delegate void Action();
}
