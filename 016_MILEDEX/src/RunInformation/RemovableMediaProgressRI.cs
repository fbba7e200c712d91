namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Progress of reading or writing removable media: Position of EstimatedTotal items.
	/// </summary>
	public class RemovableMediaProgressRI : RemovableMediaRI
	{
		public int Position;
		public int EstimatedTotal;

		public RemovableMediaProgressRI(int position, int estimatedTotal)
		{
			Position = position;
			EstimatedTotal = estimatedTotal;
		}
	}
}
