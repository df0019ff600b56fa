// Stand-in for the AOP proxy factory of Spring.NET (outside code that no registry serves): wraps
// an object in a proxy of one of its interfaces whose every call passes through the advice.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using AopAlliance.Intercept;

namespace Spring.Aop.Framework
{
	/// <summary>
	/// Makes a proxy that hands every call of the interface to the advice, which proceeds to the
	/// target.
	/// </summary>
	public class ProxyFactory
	{
		private readonly object target;
		private readonly Type proxyInterface;
		private IMethodInterceptor advice;

		/// <summary>Proxies the target's interface.</summary>
		public ProxyFactory(object target, Type proxyInterface)
		{
			this.target = target;
			this.proxyInterface = proxyInterface;
		}

		/// <summary>The advice every call passes through.</summary>
		public void AddAdvice(IMethodInterceptor advice)
		{
			this.advice = advice;
		}

		/// <summary>The proxy, castable to the interface.</summary>
		public object GetProxy()
		{
			return new InterceptingProxy(this.proxyInterface, this.target, this.advice).GetTransparentProxy();
		}

		private class InterceptingProxy : RealProxy
		{
			private readonly object target;
			private readonly IMethodInterceptor advice;

			public InterceptingProxy(Type type, object target, IMethodInterceptor advice) : base(type)
			{
				this.target = target;
				this.advice = advice;
			}

			public override IMessage Invoke(IMessage message)
			{
				IMethodCallMessage call = (IMethodCallMessage)message;
				Invocation invocation = new Invocation((MethodInfo)call.MethodBase, call.Args, this.target);
				try
				{
					object result = this.advice != null ? this.advice.Invoke(invocation) : invocation.Proceed();
					return new ReturnMessage(result, invocation.Arguments, invocation.Arguments.Length, call.LogicalCallContext, call);
				}
				catch (Exception e)
				{
					return new ReturnMessage(e, call);
				}
			}
		}

		private class Invocation : IMethodInvocation
		{
			private readonly MethodInfo method;
			private readonly object[] arguments;
			private readonly object target;

			public Invocation(MethodInfo method, object[] arguments, object target)
			{
				this.method = method;
				this.arguments = arguments;
				this.target = target;
			}

			public MethodInfo Method { get { return this.method; } }
			public object[] Arguments { get { return this.arguments; } }
			public object This { get { return this.target; } }

			public object Proceed()
			{
				try
				{
					return this.method.Invoke(this.target, this.arguments);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}
		}
	}
}
