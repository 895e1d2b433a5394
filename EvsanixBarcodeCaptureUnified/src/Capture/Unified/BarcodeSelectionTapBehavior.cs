/*
 * Lists the two tap behaviors for barcode selection: toggle or repeat.
 */
using Evsanix.DataCapture.Barcode.Capture.Unified.Shared;
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
	public enum BarcodeSelectionTapBehavior
	{
		ToggleSelection,
		RepeatSelection
	}
}
