using System;
using System.Text;
using System.Reflection;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Base class for all RunInfo. All classes added as RunInfo must be derived from
	/// this class. Contains time stamp of when the class was created.
	/// </summary>
	public abstract class RunInfo
	{
		/// <summary>
		/// Time stamp when the class was created.
		/// </summary>
		public DateTime TimeStamp = DateTime.Now;
		
		/// <summary>
		/// Get a string listing the fields of the class.
		/// </summary>		
		public string GetDebugString()
		{
			StringBuilder sb = new StringBuilder();
			Type t = GetType();

			// The class name comes from the runtime type, so a subclass reports its own name and
			// its own fields.
			sb.Append(string.Format("Class {0}", t.Name));

			foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				object o = fi.GetValue(this);
				string s;
				// A null field would throw on ToString, so the field's declaration text is shown
				// instead.
				if (o == null)
				{
					s = fi.ToString();
				}
				else
				{
					s = o.ToString();
				}
				sb.Append(string.Format("\n\t {0}\t{1}", fi.Name, s));				
			}
			
			return sb.ToString();
		}

		/// <summary>
		/// Makes a copy of this object
		/// </summary>
		/// <returns>A copy of this object</returns>
		public RunInfo Copy()
		{
			// Shallow copy: reference-type fields are shared with the copy, not duplicated.
			return (RunInfo)this.MemberwiseClone();
		}
	}
}
