using System;
using System.Threading;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Facade;

namespace TellaLin.Watcher.Threads
{
	/// <summary>
	/// Waits for the break of the user's workday model: at its begin it reports the begin of the
	/// break, at its end the end of it, day after day. A break already begun when the thread
	/// starts is left to the user.
	/// </summary>
	public class WaitUntilBreakTimeThread
	{
		private readonly ITellaLinConnection connection;
		private readonly Guid userId;
		private readonly EventHandler onBeginBreak;
		private readonly EventHandler onCommitBreak;
		private readonly ManualResetEvent cancel = new ManualResetEvent(false);

		/// <summary>Starts waiting for the user's breaks.</summary>
		public WaitUntilBreakTimeThread(ITellaLinConnection connection, Guid userId, EventHandler onBeginBreak, EventHandler onCommitBreak)
		{
			this.connection = connection;
			this.userId = userId;
			this.onBeginBreak = onBeginBreak;
			this.onCommitBreak = onCommitBreak;
			Thread thread = new Thread(this.Run);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>Ends waiting.</summary>
		public void Cancel()
		{
			this.cancel.Set();
		}

		/// <summary>Waits until the time; false when cancelled first.</summary>
		private bool WaitUntil(DateTime time)
		{
			while (DateTime.Now < time)
			{
				TimeSpan wait = time - DateTime.Now;
				if (this.cancel.WaitOne(wait > TimeSpan.FromMinutes(1) ? TimeSpan.FromMinutes(1) : wait))
					return false;
			}
			return true;
		}

		private void Run()
		{
			try
			{
				for (DateTime day = DateTime.Today; ; day = day.AddDays(1))
				{
					IWorkday workday = Factory.WorkModelService.GetWorkDayModel(this.connection, this.userId, day);
					if (workday != null && workday.HasToWork && workday.IsBreakDefined)
					{
						DateTime begin = day.Add(workday.BeginOfBreak.TimeOfDay);
						DateTime end = day.Add(workday.EndOfBreak.TimeOfDay);
						if (DateTime.Now < begin)
						{
							if (!this.WaitUntil(begin))
								return;
							this.onBeginBreak(this, EventArgs.Empty);
							if (!this.WaitUntil(end))
								return;
							this.onCommitBreak(this, EventArgs.Empty);
						}
					}
					if (!this.WaitUntil(day.AddDays(1)))
						return;
				}
			}
			catch (Exception e)
			{
				Factory.TechLogService.LogException(this.GetType(), e);
			}
		}
	}
}
