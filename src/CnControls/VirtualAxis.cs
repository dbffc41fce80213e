namespace CnControls
{
	/// <summary>
	/// One axis of a virtual control, from -1 to 1.
	/// </summary>
	public class VirtualAxis
	{
		public float Value { get; set; }
	}
}
