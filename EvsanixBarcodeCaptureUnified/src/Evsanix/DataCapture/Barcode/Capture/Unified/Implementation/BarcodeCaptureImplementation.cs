/*
 * Connects the shared BarcodeCapture mode, its settings and its session to the engine's barcode
 * capture. The mode constructor creates the engine mode from the settings' engine object, records
 * the shared/engine pair in DependencyRegistry both ways, registers one redirector and only then
 * adds the shared mode to the context. Engine results go from the redirector to OnBarcodeScanned
 * or OnSessionUpdated and then to Notify, which wraps session and frame once and calls listeners
 * before event handlers. The settings and session classes forward each member to their engine
 * objects, converting symbologies and barcodes on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Feedback.Unified;
using Evsanix.DataCapture.Barcode.Feedback.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;
using Evsanix.DataCapture.Core.Source.Unified.Implementation;
using Evsanix.DataCapture.Core.Source.Unified.Shared;
using Evsanix.DataCapture.Core.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Capture.Unified.Implementation
{
    /// <summary>
    /// Wraps the engine's barcode capture. One redirector is registered with the engine; it hands
    /// each result to the shared listeners and events.
    /// </summary>
    internal class BarcodeCaptureImplementation : BarcodeCaptureAbstract
    {
        /// <summary>
        /// The shared mode; listeners and handlers receive it instead of the engine mode passed to
        /// the redirector.
        /// </summary>
        private readonly BarcodeCapture owner;
        /// <summary>
        /// Insertion ordered and kept duplicate free by AddListener.
        /// </summary>
        private readonly List<IBarcodeCaptureListener> listeners = new List<IBarcodeCaptureListener>();

        public Capture.BarcodeCapture PlatformImpl { get; private set; }

        public BarcodeCaptureImplementation(DataCaptureContext context, BarcodeCaptureSettings settings, BarcodeCapture barcodeCapture)
        {
            owner = barcodeCapture;
            // A settings object whose Current is not a BarcodeCaptureSettingsImplementation gives
            // null engine settings; the first argument is null and the context is joined at the
            // end through the shared mode.
            PlatformImpl = Capture.BarcodeCapture.Create(null, (settings.Current as BarcodeCaptureSettingsImplementation)?.PlatformImpl);
            // Both directions are registered before the mode joins a context, so the context's
            // listeners are told of the shared mode.
            DependencyRegistry<IDataCaptureMode>.Add(PlatformImpl, barcodeCapture);
            DependencyRegistry<Core.Capture.DataCaptureMode>.Add(barcodeCapture, PlatformImpl);
            // Exactly one redirector per engine mode; it carries every engine result into Notify.
            PlatformImpl.AddListener(new BarcodeCaptureListenerRedirector(this));
            // With a null context the mode stays unattached until it is added elsewhere.
            context?.AddMode(barcodeCapture);
        }

        public static CameraSettings GetRecommendedCameraSettings()
        {
            return new CameraSettings(new CameraSettingsImplementation(Capture.BarcodeCapture.RecommendedCameraSettings));
        }

        public override bool Enabled
        {
            get => PlatformImpl.Enabled;
            set => PlatformImpl.Enabled = value;
        }

        /// <summary>
        /// Translates the engine's context back to the shared context through the registry.
        /// </summary>
        public override DataCaptureContext Context => DependencyRegistry<DataCaptureContext>.Get(PlatformImpl.Context);

        public override PointWithUnit? PointOfInterest
        {
            get => PlatformImpl.PointOfInterest.FromNative();
            set => PlatformImpl.PointOfInterest = value.ToNative();
        }

        public override BarcodeCaptureFeedback Feedback
        {
            // Prefers the shared feedback registered by the setter; otherwise
            // BarcodeCaptureFeedbackFactory wraps the engine's current feedback.
            get => DependencyRegistry<BarcodeCaptureFeedback>.Get(PlatformImpl.Feedback) ?? BarcodeCaptureFeedbackFactory.Create(PlatformImpl.Feedback);
            set
            {
                // value.Current is read, so a null value throws; a feedback of another
                // implementation type sets a null engine feedback. The pair is registered after
                // assignment so the getter returns this object.
                PlatformImpl.Feedback = (value.Current as BarcodeCaptureFeedbackImplementation)?.PlatformImpl;
                DependencyRegistry<BarcodeCaptureFeedback>.Add(PlatformImpl.Feedback, value);
            }
        }

        public override Task ApplySettingsAsync(BarcodeCaptureSettings settings)
        {
            return PlatformImpl.ApplySettingsAsync((settings.Current as BarcodeCaptureSettingsImplementation)?.PlatformImpl);
        }

        public override void AddListener(IBarcodeCaptureListener listener)
        {
            // A second add of the same listener is ignored, so it is called once per result.
            if (!listeners.Contains(listener)) listeners.Add(listener);
        }

        /// <summary>
        /// Removing an unknown listener has no effect.
        /// </summary>
        public override void RemoveListener(IBarcodeCaptureListener listener) => listeners.Remove(listener);

        public override event EventHandler<BarcodeCaptureEventArgs> BarcodeScanned;

        public override event EventHandler<BarcodeCaptureEventArgs> SessionUpdated;

        internal void OnBarcodeScanned(Capture.BarcodeCaptureSession session, Core.Data.IFrameData frameData)
        {
            Notify(session, frameData, (listener, args) => listener.OnBarcodeScanned(owner, args.Session, args.FrameData), BarcodeScanned);
        }

        internal void OnSessionUpdated(Capture.BarcodeCaptureSession session, Core.Data.IFrameData frameData)
        {
            Notify(session, frameData, (listener, args) => listener.OnSessionUpdated(owner, args.Session, args.FrameData), SessionUpdated);
        }

        private void Notify(Capture.BarcodeCaptureSession session, Core.Data.IFrameData frameData, Action<IBarcodeCaptureListener, BarcodeCaptureEventArgs> call, EventHandler<BarcodeCaptureEventArgs> handlers)
        {
            // Session and frame are wrapped once per result and shared by every listener and
            // handler. Example: three listeners and no handlers give one wrapper and three calls.
            var args = new BarcodeCaptureEventArgs(owner, new BarcodeCaptureSession(new BarcodeCaptureSessionImplementation(session)), FrameDataFactory.Create(frameData));
            // The copy lets a callback add or remove listeners safely; the change applies from the
            // next result.
            foreach (var listener in listeners.ToList())
            {
                call(listener, args);
            }
            // Event handlers run only after every listener; nothing is raised when none are
            // attached.
            handlers?.Invoke(owner, args);
        }
    }

    /// <summary>
    /// The listener the library registers with the engine's barcode capture.
    /// </summary>
    internal class BarcodeCaptureListenerRedirector : PlatformBase, Capture.IBarcodeCaptureListener
    {
        private readonly BarcodeCaptureImplementation implementation;

        internal BarcodeCaptureListenerRedirector(BarcodeCaptureImplementation implementation)
        {
            this.implementation = implementation;
        }

        /// <summary>
        /// The engine mode argument is dropped; the implementation reports its shared owner
        /// instead.
        /// </summary>
        public void OnBarcodeScanned(Capture.BarcodeCapture barcodeCapture, Capture.BarcodeCaptureSession session, Core.Data.IFrameData frameData)
        {
            implementation.OnBarcodeScanned(session, frameData);
        }

        public void OnSessionUpdated(Capture.BarcodeCapture barcodeCapture, Capture.BarcodeCaptureSession session, Core.Data.IFrameData frameData)
        {
            implementation.OnSessionUpdated(session, frameData);
        }
    }

    /// <summary>
    /// Shared settings backed by the engine's barcode capture settings.
    /// </summary>
    internal class BarcodeCaptureSettingsImplementation : BarcodeCaptureSettingsAbstract
    {
        /// <summary>
        /// Each settings instance owns a fresh engine settings object, which is what a new
        /// BarcodeCapture is created from.
        /// </summary>
        public Capture.BarcodeCaptureSettings PlatformImpl { get; private set; } = new Capture.BarcodeCaptureSettings();

        /// <summary>
        /// Converted from the engine collection on every read.
        /// </summary>
        public override ICollection<Symbology> EnabledSymbologies => PlatformImpl.EnabledSymbologies.FromNative();

        public override void EnableSymbologies(ICollection<Symbology> symbologies) => PlatformImpl.EnableSymbologies(symbologies.ToNative());

        public override void EnableSymbology(Symbology symbology, bool enabled) => PlatformImpl.EnableSymbology(symbology.ToNative(), enabled);
    }

    /// <summary>
    /// Shared session around the engine's barcode capture session.
    /// </summary>
    internal class BarcodeCaptureSessionImplementation : BarcodeCaptureSessionAbstract
    {
        public Capture.BarcodeCaptureSession PlatformImpl { get; private set; }

        public BarcodeCaptureSessionImplementation(Capture.BarcodeCaptureSession nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        /// <summary>
        /// BarcodeImplementation.Wrap runs on every read, so repeated reads wrap the engine
        /// barcodes again.
        /// </summary>
        public override IList<Data.Unified.Barcode> NewlyRecognizedBarcodes => BarcodeImplementation.Wrap(PlatformImpl.NewlyRecognizedBarcodes);
    }
}
