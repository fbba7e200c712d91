using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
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
	}
}
