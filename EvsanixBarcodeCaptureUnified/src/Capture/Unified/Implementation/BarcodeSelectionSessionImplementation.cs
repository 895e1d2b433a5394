/*
 * Adapts the engine's selection session to the shared session API by forwarding each member to
 * PlatformImpl; the constructor rejects a null engine session. Each barcode list getter calls
 * BarcodeImplementation.Wrap on every read, so repeated reads repeat the wrapping instead of
 * returning one cached list.
 */
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Data.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;

    /// <summary>
    /// Shared session around the engine's selection session; the barcode lists are wrapped on
    /// each read.
    /// </summary>
    internal class BarcodeSelectionSessionImplementation : BarcodeSelectionSessionAbstract
    {
        public Evsanix.DataCapture.Barcode.Selection.Capture.BarcodeSelectionSession PlatformImpl { get; private set; }

        public BarcodeSelectionSessionImplementation(Evsanix.DataCapture.Barcode.Selection.Capture.BarcodeSelectionSession nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        public override IList<Barcode> NewlySelectedBarcodes => BarcodeImplementation.Wrap(PlatformImpl.NewlySelectedBarcodes);

        public override IList<Barcode> NewlyUnselectedBarcodes => BarcodeImplementation.Wrap(PlatformImpl.NewlyUnselectedBarcodes);

        public override IList<Barcode> SelectedBarcodes => BarcodeImplementation.Wrap(PlatformImpl.SelectedBarcodes);

        public override void Reset() => PlatformImpl.Reset();

        /// <summary>
        /// A null barcode throws on barcode.Current; a barcode whose Current is not a
        /// BarcodeImplementation reaches the engine as null.
        /// </summary>
        public override int GetCount(Barcode barcode) => PlatformImpl.GetCount((barcode.Current as BarcodeImplementation)?.PlatformImpl);

        public override long FrameSequenceId => PlatformImpl.FrameSequenceId;

        /// <summary>
        /// Frame ids come straight from the engine session: the sequence id is a long, the last
        /// processed frame id an int.
        /// </summary>
        public override int LastProcessedFrameId => PlatformImpl.LastProcessedFrameId;
    }
}
