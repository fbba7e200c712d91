using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MILEDEX.UserGUI;
using Xunit;

namespace UserGUI.Tests
{
	public class ResourceTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// Every form resource of the user GUI (017) and the shared screens (022) applies to a
		/// control of the type its form declares, as InitializeComponent applies it; a value the
		/// type can't take (a Text a DateTimePicker can't parse) would keep the form from opening.
		/// </summary>
		[Fact]
		public void EveryFormResourceAppliesToItsControl()
		{
			List<string> faults = new List<string>();
			foreach (Assembly assembly in new Assembly[] { typeof(FormInitial).Assembly, typeof(MILEDEX.Common.GUI.CommonGui).Assembly })
			{
				foreach (string resource in assembly.GetManifestResourceNames())
				{
					Type form = assembly.GetType(resource.Replace(".resources", ""));
					if (form == null || !typeof(Component).IsAssignableFrom(form))
					{
						continue;
					}
					ComponentResourceManager resources = new ComponentResourceManager(form);
					List<string> names = new List<string>();
					foreach (DictionaryEntry entry in resources.GetResourceSet(CultureInfo.InvariantCulture, true, true))
					{
						string name = ((string)entry.Key).Split('.')[0];
						if (name != "$this" && !names.Contains(name))
						{
							names.Add(name);
						}
					}
					foreach (string name in names)
					{
						FieldInfo field = form.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (field == null || !typeof(Component).IsAssignableFrom(field.FieldType) || field.FieldType.GetConstructor(Type.EmptyTypes) == null)
						{
							continue;
						}
						using (Component control = (Component)Activator.CreateInstance(field.FieldType))
						{
							try
							{
								resources.ApplyResources(control, name);
							}
							catch (Exception e)
							{
								faults.Add(form.Name + "." + name + ": " + (e.InnerException ?? e).Message);
							}
						}
					}
				}
			}
			Assert.Empty(faults);
		}

		//________________________________________________________________________________
		/// <summary>
		/// Every control that a form resource of the user GUI (017), the shared screens (022)
		/// and the service GUI (012) places, and does not hide, lies inside the client area of
		/// its form or panel as InitializeComponent makes it, so the screen shows it.
		/// </summary>
		[Fact]
		public void EveryControlAFormResourcePlacesLiesInsideItsParent()
		{
			List<string> faults = new List<string>();
			foreach (Assembly assembly in new Assembly[] { typeof(FormInitial).Assembly, typeof(MILEDEX.Common.GUI.CommonGui).Assembly, typeof(MILEDEX.ServiceGUI_Iscus.FormStep1).Assembly })
			{
				foreach (Type type in assembly.GetTypes())
				{
					MethodInfo initialize = type.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic);
					if (!typeof(Form).IsAssignableFrom(type) || initialize == null || assembly.GetManifestResourceInfo(type.FullName + ".resources") == null)
					{
						continue;
					}
					// The form as InitializeComponent makes it, without its constructor's joins to the core.
					Form form = (Form)FormatterServices.GetUninitializedObject(type);
					type.BaseType.GetConstructor(Type.EmptyTypes).Invoke(form, null);
					initialize.Invoke(form, null);
					CheckInside(form, form.ClientSize, new ComponentResourceManager(type), type.Name, faults);
					form.Dispose();
				}
			}
			Assert.True(faults.Count == 0, string.Join("\n", faults));
		}

		/// <summary>
		/// Adds a fault for each placed, not hidden control of parent that does not lie inside area.
		/// </summary>
		static void CheckInside(Control parent, System.Drawing.Size area, ComponentResourceManager resources, string path, List<string> faults)
		{
			foreach (Control control in parent.Controls)
			{
				object visible = resources.GetObject(control.Name + ".Visible");
				if (control.Name == "" || resources.GetObject(control.Name + ".Location") == null || (visible is bool && !(bool)visible))
				{
					continue;
				}
				// A tab control places its pages itself, on its display rectangle.
				if (control is TabPage)
				{
					CheckInside(control, parent.DisplayRectangle.Size, resources, path + "." + control.Name, faults);
					continue;
				}
				if (control.Left < 0 || control.Top < 0 || control.Right > area.Width || control.Bottom > area.Height)
				{
					faults.Add(path + "." + control.Name + " " + control.Bounds + " outside " + area);
				}
				CheckInside(control, control.ClientSize, resources, path + "." + control.Name, faults);
			}
		}
	}
}
