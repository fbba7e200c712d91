namespace MILEDEX.UserGUI
{
	/// <summary>
	/// A screen that FormInitial shows through DoShow: Activate prepares it, OnShowForm runs once
	/// it is shown.
	/// </summary>
	public interface IForscusForms
	{
		void Activate();
		void OnShowForm();
	}
}
