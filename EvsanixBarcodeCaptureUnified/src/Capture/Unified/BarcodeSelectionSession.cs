using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Data.Unified;
using JetBrains.Annotations;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;

    /// <summary>
    /// A barcode selection session contains properties for the current state of the barcode selection,
    /// including a list of newly recognized and selected <see cref="Barcode"/>s,
    /// a counter of all recognized and selected barcodes as well as further data from the most
    /// recent frame that was processed.
    /// 
    /// Mode listeners are provided with an updated session object including all barcodes
    /// currently selected. Session objects are passed by reference, so subclasses and clients
    /// are not recommended to keep returned instances. They are updated on each frame,
    /// indicating that they have no value outside the on... callbacks.
    /// 
    /// The session also keeps an internal list of way more barcodes that were selected. The API can
    /// be used to query barcodes that have previously been selected. There is a specific mechanism
    /// to distinguish the barcodes that were selected multiple times in such a case (see below).
    /// 
    /// A typical example of using this class could be the one where an application implements
    /// the selection of barcodes that belong to a certain product. Consider, for example, the rows
    /// of barcodes on a shipping note. The selection mode would keep adding the barcodes
    /// as they're counted (the user doesn't need to remove the lens from a particular barcode
    /// until it is counted, which would otherwise significantly slow down the process). The newly
    /// selected barcodes could be given a visual feedback, until the app resets the barcodes
    /// (which would remove the visual feedback). The user could finish the count when all the
    /// visible barcodes have a small badge showing the count next to them.
    /// </summary>
    public class BarcodeSelectionSession
    {
        /// <summary>
        /// A boolean value indicating whether the Barcode Selection mode session is supported on the
        /// current device. If not supported, instances of <see cref="BarcodeSelectionSession"/> will
        /// throw a <see cref="MissingMethodException" />.
        /// </summary> 
        public static bool IsSupported { get { return true; } }

        /// <summary>
        /// Gets a list of barode selection barcodes.
        /// 
        /// New barcodes are barcodes selected the very last mode callback was triggered (doesn't
        /// necessarily relate to the current frame, it's better to look at the <see cref="FrameSequenceId"/> instead).
        /// </summary>
        /// <value>
        /// The codes.
        /// </value>
        [NotNull]
        public IList<Barcode> NewlySelectedBarcodes { get { return Current.NewlySelectedBarcodes; } }

        /// <summary>
        /// Gets the newly unselected barcodes.
        /// 
        /// New barcodes are barcodes unselected during the last listener callback.
        /// The barcodes will also be contained in <see cref="NewlySelectedBarcodes"/>.
        /// </summary>
        /// <value>
        /// The codes.
        /// </value>
        [NotNull]
        public IList<Barcode> NewlyUnselectedBarcodes { get { return Current.NewlyUnselectedBarcodes; } }

        /// <summary>
        /// Gets the barcodes that are currently selected.
        /// </summary>
        /// <value>
        /// The codes.
        /// </value>
        [NotNull]
        public IList<Barcode> SelectedBarcodes { get { return Current.SelectedBarcodes; } }

        /// <summary>
        /// Resets the selection session, clearing the internal records of recognized and selected barcodes.
        /// </summary>
        [PublicAPI]
        public void Reset()
        {
            // Clears the recorded barcodes, so later counts start again from zero.
            Current.Reset();
        }

        /// <summary>
        /// Gets the number of times the barcode has been selected so far.
        ///
        /// You need to have the barcode filter <see cref="CodeDuplicateFilter"/> configured in order
        /// for this value to be reliable.
        /// </summary>
        /// <returns>
        /// The number of times the barcode has been selected.
        /// </returns>
        /// <param name='barcode'>
        /// The barcode for which you want to retrieve the count.
        /// </param>
        [PublicAPI]
        public int GetCount(Barcode barcode)
        {
            // The count is reliable only with a duplicate filter set; without one the same code
            // can be counted on many frames.
            return Current.GetCount(barcode);
        }

        /// <summary>
        /// Compare this between callbacks to tell whether a new frame was processed.
        /// </summary>
        public long FrameSequenceId => Current.FrameSequenceId;

        public int LastProcessedFrameId => Current.LastProcessedFrameId;

        /// <summary>
        /// A session is built only around an existing implementation, so null is refused here.
        /// </summary>
        internal BarcodeSelectionSession(BarcodeSelectionSessionAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        /// <summary>
        /// Implementation is checked at construction, so this throw is a guard only.
        /// </summary>
        internal BarcodeSelectionSessionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        private readonly BarcodeSelectionSessionAbstract implementation;
    }
}
