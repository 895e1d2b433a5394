/*
 * Declares the abstract members a concrete barcode capture class must implement: an enable switch,
 * a read-only context, a nullable point of interest, feedback, and settings applied through an
 * awaitable call. Results reach callers in two ways, through added listener objects or through the
 * BarcodeScanned and SessionUpdated events.
 */
using System;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Source.Unified;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Feedback.Unified;

namespace Evsanix.DataCapture.Barcode.Capture.Unified.Shared
{
	internal abstract class BarcodeCaptureAbstract
	{
		public abstract bool Enabled { get; set; }

		public abstract DataCaptureContext Context { get; }

		/// <summary>
		/// Static and settable, so every subclass shares one factory delegate; it stays null until
		/// something assigns it.
		/// </summary>
		public static Func<CameraSettings> RecommendedCameraSettings { get; set; }

		public abstract PointWithUnit? PointOfInterest { get; set; }

		public abstract Task ApplySettingsAsync(BarcodeCaptureSettings settings);

		public abstract BarcodeCaptureFeedback Feedback { get; set; }

		public abstract void AddListener(IBarcodeCaptureListener listener);

		public abstract void RemoveListener(IBarcodeCaptureListener listener);

		public abstract event EventHandler<BarcodeCaptureEventArgs> BarcodeScanned;

		public abstract event EventHandler<BarcodeCaptureEventArgs> SessionUpdated;
	}
}
