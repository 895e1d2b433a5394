/*
 * Connects the shared barcode selection mode to the engine's BarcodeSelection. The constructor
 * builds the engine mode from the settings' engine object, records the shared/engine pair in
 * DependencyRegistry in both directions, registers one BarcodeSelectionListenerRedirector with the
 * engine and only then adds the shared mode to the context. Property reads and writes pass
 * straight to PlatformImpl, with feedback and context mapped back to shared objects through the
 * registry. Engine callbacks go from the redirector to OnSelectionUpdated or OnSessionUpdated and
 * then to Notify, which wraps session and frame once and calls listeners first, event handlers
 * second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;
using Evsanix.DataCapture.Core.Source.Unified.Implementation;
using Evsanix.DataCapture.Core.Source.Unified.Shared;
using Evsanix.DataCapture.Core.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Wraps the engine's barcode selection. One redirector is registered with the engine; it
    /// hands each update to the shared listeners and events.
    /// </summary>
    internal class BarcodeSelectionImplementation : BarcodeSelectionAbstract
    {
        /// <summary>
        /// The shared mode; it is passed as sender and as first listener argument instead of the
        /// engine mode that the redirector receives.
        /// </summary>
        private readonly BarcodeSelection owner;
        /// <summary>
        /// Kept in insertion order and free of duplicates by AddListener; listeners are called in
        /// this order.
        /// </summary>
        private readonly List<IBarcodeSelectionListener> listeners = new List<IBarcodeSelectionListener>();

        public Barcode.Selection.Capture.BarcodeSelection PlatformImpl { get; private set; }

        public BarcodeSelectionImplementation(DataCaptureContext context, BarcodeSelectionSettings settings, BarcodeSelection barcodeSelection)
        {
            owner = barcodeSelection;
            // When settings.Current is not a BarcodeSelectionSettingsImplementation the cast
            // yields null and null goes to the engine as its settings; the first argument is null
            // and the context is joined through the shared mode at the end.
            PlatformImpl = Barcode.Selection.Capture.BarcodeSelection.Create(null, (settings.Current as BarcodeSelectionSettingsImplementation)?.PlatformImpl);
            // Both directions are registered before the mode joins a context, so the context's
            // listeners are told of the shared mode.
            DependencyRegistry<IDataCaptureMode>.Add(PlatformImpl, barcodeSelection);
            DependencyRegistry<Core.Capture.DataCaptureMode>.Add(barcodeSelection, PlatformImpl);
            // The redirector holds this object, so every engine callback reaches Notify and the
            // shared listeners.
            PlatformImpl.AddListener(new BarcodeSelectionListenerRedirector(this));
            context?.AddMode(barcodeSelection);
        }

        public static CameraSettings GetRecommendedCameraSettings()
        {
            return new CameraSettings(new CameraSettingsImplementation(Barcode.Selection.Capture.BarcodeSelection.RecommendedCameraSettings));
        }

        public override bool Enabled
        {
            get => PlatformImpl.Enabled;
            set => PlatformImpl.Enabled = value;
        }

        public override BarcodeSelectionFeedback Feedback
        {
            // Returns the shared feedback the setter registered for the engine feedback; when none
            // is registered, BarcodeSelectionFeedbackFactory wraps the engine's current feedback
            // instead.
            get => DependencyRegistry<BarcodeSelectionFeedback>.Get(PlatformImpl.Feedback) ?? BarcodeSelectionFeedbackFactory.Create(PlatformImpl.Feedback);
            set
            {
                // A null value throws here because value.Current is read; a feedback whose Current
                // is not the implementation type leaves the engine with a null feedback.
                // Registering after the assignment lets the getter return this same object.
                PlatformImpl.Feedback = (value.Current as BarcodeSelectionFeedbackImplementation)?.PlatformImpl;
                DependencyRegistry<BarcodeSelectionFeedback>.Add(PlatformImpl.Feedback, value);
            }
        }

        public override DataCaptureContext Context => DependencyRegistry<DataCaptureContext>.Get(PlatformImpl.Context);

        public override PointWithUnit? PointOfInterest
        {
            get => PlatformImpl.PointOfInterest.FromNative();
            set => PlatformImpl.PointOfInterest = value.ToNative();
        }

        public override Task ApplySettingsAsync(BarcodeSelectionSettings settings)
        {
            return PlatformImpl.ApplySettingsAsync((settings.Current as BarcodeSelectionSettingsImplementation)?.PlatformImpl);
        }

        public override void AddListener(IBarcodeSelectionListener listener)
        {
            // Adding the same listener twice keeps one entry, so it is still called once per
            // update.
            if (!listeners.Contains(listener)) listeners.Add(listener);
        }

        /// <summary>
        /// Removing a listener that was never added does nothing.
        /// </summary>
        public override void RemoveListener(IBarcodeSelectionListener listener) => listeners.Remove(listener);

        public override void Reset() => PlatformImpl.Reset();

        public override void UnfreezeCamera() => PlatformImpl.UnfreezeCamera();

        public override event EventHandler<BarcodeSelectionEventArgs> SessionUpdated;

        public override event EventHandler<BarcodeSelectionEventArgs> SelectionUpdated;

        internal void OnSelectionUpdated(Barcode.Selection.Capture.BarcodeSelectionSession session, Core.Data.IFrameData frameData)
        {
            Notify(session, frameData, (listener, args) => listener.OnSelectionUpdated(owner, args.Session, args.FrameData), SelectionUpdated);
        }

        internal void OnSessionUpdated(Barcode.Selection.Capture.BarcodeSelectionSession session, Core.Data.IFrameData frameData)
        {
            Notify(session, frameData, (listener, args) => listener.OnSessionUpdated(owner, args.Session, args.FrameData), SessionUpdated);
        }

        private void Notify(Barcode.Selection.Capture.BarcodeSelectionSession session, Core.Data.IFrameData frameData, Action<IBarcodeSelectionListener, BarcodeSelectionEventArgs> call, EventHandler<BarcodeSelectionEventArgs> handlers)
        {
            // One args object per update is shared by all listeners and handlers. Example: two
            // listeners and one SelectionUpdated handler give one session wrapper and three calls.
            var args = new BarcodeSelectionEventArgs(owner, new BarcodeSelectionSession(new BarcodeSelectionSessionImplementation(session)), FrameDataFactory.Create(frameData));
            // Iterating a copy lets a listener add or remove listeners inside its callback without
            // breaking the loop; such changes apply from the next update.
            foreach (var listener in listeners.ToList())
            {
                call(listener, args);
            }
            // Handlers run only after every listener has returned; with no handler attached the
            // field is null and nothing is raised.
            handlers?.Invoke(owner, args);
        }
    }

    /// <summary>
    /// The listener the library registers with the engine's barcode selection.
    /// </summary>
    internal class BarcodeSelectionListenerRedirector : PlatformBase, Barcode.Selection.Capture.IBarcodeSelectionListener
    {
        private readonly BarcodeSelectionImplementation implementation;

        internal BarcodeSelectionListenerRedirector(BarcodeSelectionImplementation implementation)
        {
            this.implementation = implementation;
        }

        /// <summary>
        /// The engine mode argument is ignored; the implementation substitutes its shared owner.
        /// </summary>
        public void OnSelectionUpdated(Barcode.Selection.Capture.BarcodeSelection barcodeSelection, Barcode.Selection.Capture.BarcodeSelectionSession session, Core.Data.IFrameData frameData)
        {
            implementation.OnSelectionUpdated(session, frameData);
        }

        public void OnSessionUpdated(Barcode.Selection.Capture.BarcodeSelection barcodeSelection, Barcode.Selection.Capture.BarcodeSelectionSession session, Core.Data.IFrameData frameData)
        {
            implementation.OnSessionUpdated(session, frameData);
        }
    }
}
