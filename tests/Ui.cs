using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TellaLin.Tests
{
	/// <summary>Answers the forms a call opens, in the order they open, on the UI thread.</summary>
	public static class Ui
	{
		/// <summary>Runs the call; each form it opens is handed to the next answer. Returns how many forms were answered.</summary>
		public static int Answering(Action call, params Action<Form>[] answers)
		{
			HashSet<Form> seen = new HashSet<Form>();
			foreach (Form form in Application.OpenForms)
				seen.Add(form);
			int next = 0;
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new List<Form>(GetOpenForms()))
					{
						if (seen.Contains(form) || !form.Visible)
							continue;
						seen.Add(form);
						// Answered after the tick, so a form the answer opens gets its own tick.
						Action<Form> answer = next < answers.Length ? answers[next++] : (Action<Form>)(f => f.Close());
						form.BeginInvoke(answer, form);
					}
				};
				timer.Start();
				call();
			}
			return next;
		}

		static IEnumerable<Form> GetOpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		/// <summary>The form's private field of that name.</summary>
		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		/// <summary>Clicks the form's button with that text (a message box's OK, Yes, ...) or of that field.</summary>
		public static void Click(Form form, string textOrField)
		{
			foreach (Control control in All(form))
			{
				Button button = control as Button;
				if (button != null && (button.Text.Replace("&", "") == textOrField || button.Name == textOrField))
				{
					button.PerformClick();
					return;
				}
			}
			Field<Button>(form, textOrField).PerformClick();
		}

		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in All(control))
					yield return child;
			}
		}
	}
}

namespace System.Runtime.CompilerServices
{
	/// <summary>Lets the compiler emit the module initializer below (net48 lacks the attribute).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

namespace TellaLin.Tests
{
	internal static class TestSetup
	{
		private static readonly System.Reflection.FieldInfo configSystemField = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
		private static object configSystem;

		/// <summary>Keeps the configuration system the test host starts with.</summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Initialize()
		{
			System.Configuration.ConfigurationManager.GetSection(TellaLin.UIDataModel.WebUpdate.WebUpdateSection.Section);
			configSystem = configSystemField.GetValue(null);
		}

		/// <summary>
		/// Puts the test host's configuration back: under Mono, System.Web's configuration takes
		/// over ConfigurationManager once the SOAP code has run, and the sections of the test's
		/// config file are not found any more.
		/// </summary>
		internal static void RestoreConfiguration()
		{
			configSystemField.SetValue(null, configSystem);
		}
	}
}
