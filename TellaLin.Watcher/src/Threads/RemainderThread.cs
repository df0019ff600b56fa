using System;
using System.Collections.Generic;
using System.Threading;

namespace TellaLin.Watcher.Threads
{
	/// <summary>
	/// A call made by a reminder thread.
	/// </summary>
	public delegate void RemainderDelegate();

	/// <summary>
	/// A thread of its own that runs a delegate every interval. Interrupt runs another delegate
	/// on that thread; Cancel runs the cancel delegate there and ends the thread.
	/// </summary>
	public class RemainderThread
	{
		private readonly TimeSpan interval;
		private readonly RemainderDelegate onRemaind;
		private readonly RemainderDelegate onCancel;
		private readonly AutoResetEvent signal = new AutoResetEvent(false);
		private readonly Queue<RemainderDelegate> interrupts = new Queue<RemainderDelegate>();
		private readonly Thread thread;
		private volatile bool cancelled;

		/// <summary>Starts the thread.</summary>
		public RemainderThread(TimeSpan interval, RemainderDelegate onRemaind, RemainderDelegate onCancel)
		{
			this.interval = interval;
			this.onRemaind = onRemaind;
			this.onCancel = onCancel;
			this.thread = new Thread(this.Run);
			this.thread.IsBackground = true;
			this.thread.SetApartmentState(ApartmentState.STA);
			this.thread.Start();
		}

		/// <summary>The thread.</summary>
		public Thread ThreadHandle
		{
			get { return this.thread; }
		}

		/// <summary>Runs the delegate on the thread, as soon as it is free.</summary>
		public void Interrupt(RemainderDelegate call)
		{
			lock (this.interrupts)
				this.interrupts.Enqueue(call);
			this.signal.Set();
		}

		/// <summary>Runs the cancel delegate on the thread and ends it.</summary>
		public void Cancel()
		{
			this.cancelled = true;
			this.signal.Set();
		}

		private void Run()
		{
			while (true)
			{
				bool interrupted = this.signal.WaitOne(this.interval);
				if (this.cancelled)
				{
					if (this.onCancel != null)
						this.onCancel();
					return;
				}
				if (!interrupted)
				{
					this.onRemaind();
					continue;
				}
				while (true)
				{
					RemainderDelegate call;
					lock (this.interrupts)
					{
						if (this.interrupts.Count == 0)
							break;
						call = this.interrupts.Dequeue();
					}
					call();
				}
			}
		}
	}
}
