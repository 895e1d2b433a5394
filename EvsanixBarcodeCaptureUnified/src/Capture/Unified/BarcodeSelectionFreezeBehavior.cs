/*
 * Lists the two freeze behaviors for barcode selection: manual, or manual and automatic.
 */
using Evsanix.DataCapture.Barcode.Capture.Unified.Shared;
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
	public enum BarcodeSelectionFreezeBehavior
	{
		Manual,
		ManualAndAutomatic
	}
}
