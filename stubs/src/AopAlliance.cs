// Stand-in for AopAlliance's interception interfaces (outside code that no registry serves):
// only the members the project uses.
using System.Reflection;

namespace AopAlliance.Intercept
{
	/// <summary>
	/// A call of a method that an interceptor wraps.
	/// </summary>
	public interface IMethodInvocation
	{
		/// <summary>The method called.</summary>
		MethodInfo Method { get; }
		/// <summary>The call's arguments.</summary>
		object[] Arguments { get; }
		/// <summary>The object the method is called on.</summary>
		object This { get; }
		/// <summary>Calls the method (or the next interceptor) and returns its result.</summary>
		object Proceed();
	}

	/// <summary>
	/// Wraps calls of methods.
	/// </summary>
	public interface IMethodInterceptor
	{
		/// <summary>Handles the call; normally calls invocation.Proceed().</summary>
		object Invoke(IMethodInvocation invocation);
	}
}
