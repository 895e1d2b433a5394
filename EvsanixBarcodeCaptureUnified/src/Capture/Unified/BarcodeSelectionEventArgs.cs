using System;
using Evsanix.DataCapture.Core.Data.Unified;
using JetBrains.Annotations;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Represents an event that occurs when a change happens to a barcode selection mode.
    /// 
    /// This event argument contains the barcode selection mode where the change occurred as well
    /// as an instance of <see cref="BarcodeSelectionSession"/> containing information about
    /// the barcode selection session.
    /// </summary>
    public class BarcodeSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the barcode selection mode object.
        /// </summary>
        /// <value>
        /// The barcode selection.
        /// </value>
        [NotNull]
        public BarcodeSelection BarcodeSelection { get; }

        /// <summary>
        /// Gets the barcode selection session object that represents the barcode selection session.
        /// </summary>
        /// <value>
        /// The session.
        /// </value>
        [NotNull]
        public BarcodeSelectionSession Session { get; }

        /// <summary>
        /// The frame on which the barcode selection was triggered.
        /// </summary>
        [CanBeNull]
        public IFrameData FrameData { get; }

        /// <summary>
        /// The arguments are stored without null checks, although the properties are marked as
        /// never null; callers must pass a mode and a session.
        /// </summary>
        public BarcodeSelectionEventArgs(
            BarcodeSelection barcodeSelection,
            BarcodeSelectionSession session,
            IFrameData frameData)
        {
            this.BarcodeSelection = barcodeSelection;
            Session = session;
            FrameData = frameData;
        }
    }
}
