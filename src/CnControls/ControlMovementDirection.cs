/*
 * Bit flags for allowed movement axes; Both sets both bits.
 */
using System;

namespace CnControls
{
	[Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical,
	}
}
