using System.ComponentModel;
using System.Windows.Forms;

namespace FenmeLia
{
	/// <summary>
	/// Empty designer component; it only owns the container of child components and disposes it.
	/// </summary>
	public class ComponentNumericUpDown : System.ComponentModel.Component
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ComponentNumericUpDown()
		{
			// This call is required by the Windows.Forms Component Designer.
			InitializeComponent();
		}

		public ComponentNumericUpDown(System.ComponentModel.IContainer container)
		{			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			// This call is required by the Windows.Forms Component Designer.
			InitializeComponent();
		}
		

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed children are released, and only when called from Dispose rather than
			// from the finaliser.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
