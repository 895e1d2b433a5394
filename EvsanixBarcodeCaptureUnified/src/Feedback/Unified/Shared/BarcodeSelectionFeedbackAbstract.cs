/*
 * Abstract contract for unified barcode selection feedback, exposing the selection Feedback as a
 * property.
 */
using Evsanix.DataCapture.Core.Common.Feedback.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared
{
    using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

    abstract class BarcodeSelectionFeedbackAbstract
    {
        public abstract Feedback Selection { get; set; }
    }
}
