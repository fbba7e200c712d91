using MILEDEX.WinCEControls;
using Xunit;

namespace WinCEControls.Tests
{
	public class ListBoxOwnerDrawnTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// Removing an item before the selected one, and then the last item, leaves the same item
		/// selected, with its text.
		/// </summary>
		[Fact]
		public void RemovingOtherItemsKeepsTheSelectedItem()
		{
			ListBoxOwnerDrawn list = new ListBoxOwnerDrawn();
			list.Items.Add("A");
			list.Items.Add("B");
			list.Items.Add("C");
			list.SelectedIndex = 1;
			list.Items.RemoveAt(0);
			Assert.Equal("B", list.Items[list.SelectedIndex]);
			list.Items.RemoveAt(1);
			Assert.Equal(0, list.SelectedIndex);
			Assert.Equal("B", list.Text);
		}
	}
}
