/*
 * Adapts the engine's data capture context to the shared DataCaptureContext API by pairing shared
 * and engine objects through DependencyRegistry. The constructor registers the engine context
 * against its owner. Listeners and event handlers get engine-side redirectors or wrappers,
 * registered under the shared object, and each remove call looks up that registered counterpart.
 * Modes are mapped by registry lookup in both directions, and frame sources from engine to shared.
 * Engine callbacks reach shared handlers with the owner as sender and with event data wrapped
 * anew.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;
    using Evsanix.DataCapture.Core.Common.Unified;
    using Evsanix.DataCapture.Core.Common.Unified.Implementation;
    using Evsanix.DataCapture.Core.Data.Unified.Implementation;
    using Evsanix.DataCapture.Core.License.Unified;
    using Evsanix.DataCapture.Core.Source.Unified;
    using Evsanix.DataCapture.Core.Source.Unified.Implementation;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Wraps the engine's context. The engine context is registered against the shared one, so
    /// listener callbacks can hand the shared context back; modes and frame sources are looked up
    /// the same way.
    /// </summary>
    internal class DataCaptureContextImplementation : DataCaptureContextAbstract
    {
        /// <summary>
        /// This is the shared context that wraps this object; wrapped handlers receive it as sender
        /// and inside their event args in place of the engine context.
        /// </summary>
        private readonly DataCaptureContext owner;

        /// <summary>
        /// It is assigned only in the constructors and is never null after construction.
        /// </summary>
        public Capture.DataCaptureContext PlatformImpl { get; private set; }

        /// <summary>
        /// Creates a fresh engine context for the licence key and delegates to the wrapping
        /// constructor, so it is registered the same way.
        /// </summary>
        public DataCaptureContextImplementation(DataCaptureContext context, string licenseKey)
            : this(context, Capture.DataCaptureContext.ForLicenseKey(licenseKey))
        {
        }

        public DataCaptureContextImplementation(DataCaptureContext context, Capture.DataCaptureContext nativeInstance)
        {
            owner = context;
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
            // This lets code holding only the engine context find the shared one. Because Add
            // overwrites, wrapping the same engine context again replaces the entry.
            DependencyRegistry<DataCaptureContext>.Add(PlatformImpl, context);
        }

        public static string GetDeviceId() => Capture.DataCaptureContext.DeviceId;

        /// <summary>
        /// This is null when the engine has no frame source or its source has no registered shared
        /// counterpart, because Get returns null for a null or unknown key.
        /// </summary>
        public override IFrameSource FrameSource => DependencyRegistry<IFrameSource>.Get(PlatformImpl.FrameSource);

        /// <summary>
        /// A new LicenseInfo wrapper is made on each read, so two reads give different objects.
        /// </summary>
        public override LicenseInfo LicenseInfo => PlatformImpl.LicenseInfo == null ? null : new LicenseInfo(PlatformImpl.LicenseInfo);

        /// <summary>
        /// Any source that is not a Camera backed by CameraImplementation also reaches the engine
        /// as null, through the as casts.
        /// </summary>
        public override Task SetFrameSourceAsync(IFrameSource frameSource)
        {
            // The camera is the only frame source; null clears the source.
            return PlatformImpl.SetFrameSourceAsync(((frameSource as Camera)?.Current as CameraImplementation)?.PlatformImpl);
        }

        public override void AddListener(IDataCaptureContextListener listener)
        {
            // Reuses the redirector of a listener added before, so RemoveListener finds it.
            if (!DependencyRegistry<DataCaptureContextListenerRedirector>.TryGet(listener, out var redirector))
            {
                // The redirector is keyed by the listener itself, and the registry compares keys
                // with Equals.
                redirector = new DataCaptureContextListenerRedirector(listener);
                DependencyRegistry<DataCaptureContextListenerRedirector>.Add(listener, redirector);
            }
            PlatformImpl.AddListener(redirector);
        }

        public override void RemoveListener(IDataCaptureContextListener listener)
        {
            // The registry entry stays in place, so a later AddListener reuses the same
            // redirector; a listener that was never added gives the engine null.
            PlatformImpl.RemoveListener(DependencyRegistry<DataCaptureContextListenerRedirector>.Get(listener));
        }

        public override void AddFrameListener(IDataCaptureContextFrameListener listener)
        {
            // A null listener returns here before any registry lookup or engine call.
            if (listener == null) return;
            if (!DependencyRegistry<DataCaptureContextFrameListenerRedirector>.TryGet(listener, out var redirector))
            {
                redirector = new DataCaptureContextFrameListenerRedirector(listener);
                DependencyRegistry<DataCaptureContextFrameListenerRedirector>.Add(listener, redirector);
            }
            PlatformImpl.AddFrameListener(redirector);
        }

        public override void RemoveFrameListener(IDataCaptureContextFrameListener listener)
        {
            PlatformImpl.RemoveFrameListener(DependencyRegistry<DataCaptureContextFrameListenerRedirector>.Get(listener));
        }

        public override void AddMode(IDataCaptureMode mode)
        {
            // An IDataCaptureMode with no registered engine mode reaches the engine as null.
            PlatformImpl.AddMode(DependencyRegistry<Capture.DataCaptureMode>.Get(mode));
        }

        public override void RemoveMode(IDataCaptureMode mode)
        {
            PlatformImpl.RemoveMode(DependencyRegistry<Capture.DataCaptureMode>.Get(mode));
        }

        public override void RemoveAllModes() => PlatformImpl.RemoveAllModes();

        public override void Release() => PlatformImpl.Release();

        public override void ApplySettings(DataCaptureContextSettings settings)
        {
            // As in the builder, settings must not be null, and a Current of another type reaches
            // the engine as null.
            PlatformImpl.ApplySettings((settings.Current as DataCaptureContextSettingsImplementation)?.PlatformImpl);
        }

        public override event EventHandler<FrameProcessingEventArgs> FrameProcessingFinished
        {
            // Each add makes a new wrapper, and each raised event converts the engine frame data
            // into a new FrameDataImplementation.
            add => PlatformImpl.FrameProcessingFinished += Wrap(value, (Capture.FrameProcessingEventArgs args) => new FrameProcessingEventArgs(owner, new FrameDataImplementation(args.FrameData)));
            // This detaches the wrapper last registered for this handler; a handler never added
            // gives null.
            remove => PlatformImpl.FrameProcessingFinished -= DependencyRegistry<EventHandler<Capture.FrameProcessingEventArgs>>.Get(value);
        }

        public override event EventHandler<FrameProcessingEventArgs> FrameProcessingStarted
        {
            add => PlatformImpl.FrameProcessingStarted += Wrap(value, (Capture.FrameProcessingEventArgs args) => new FrameProcessingEventArgs(owner, new FrameDataImplementation(args.FrameData)));
            remove => PlatformImpl.FrameProcessingStarted -= DependencyRegistry<EventHandler<Capture.FrameProcessingEventArgs>>.Get(value);
        }

        public override event EventHandler<FrameSourceChangedEventArgs> FrameSourceChanged
        {
            // The engine's new frame source is mapped back to its shared counterpart, or to null
            // where none is registered.
            add => PlatformImpl.FrameSourceChanged += Wrap(value, (Capture.FrameSourceChangedEventArgs args) => new FrameSourceChangedEventArgs(owner, DependencyRegistry<IFrameSource>.Get(args.FrameSource)));
            remove => PlatformImpl.FrameSourceChanged -= DependencyRegistry<EventHandler<Capture.FrameSourceChangedEventArgs>>.Get(value);
        }

        public override event EventHandler<ModeChangedEventArgs> ModeAdded
        {
            // The engine mode is mapped back to the shared mode registered for it, so handlers see
            // their own IDataCaptureMode object.
            add => PlatformImpl.ModeAdded += Wrap(value, (Capture.ModeChangedEventArgs args) => new ModeChangedEventArgs(owner, DependencyRegistry<IDataCaptureMode>.Get(args.Mode)));
            remove => PlatformImpl.ModeAdded -= DependencyRegistry<EventHandler<Capture.ModeChangedEventArgs>>.Get(value);
        }

        public override event EventHandler<ModeChangedEventArgs> ModeRemoved
        {
            add => PlatformImpl.ModeRemoved += Wrap(value, (Capture.ModeChangedEventArgs args) => new ModeChangedEventArgs(owner, DependencyRegistry<IDataCaptureMode>.Get(args.Mode)));
            remove => PlatformImpl.ModeRemoved -= DependencyRegistry<EventHandler<Capture.ModeChangedEventArgs>>.Get(value);
        }

        public override event EventHandler<StatusChangedEventArgs> StatusChanged
        {
            // Each raised event wraps the engine status in a new ContextStatus.
            add => PlatformImpl.StatusChanged += Wrap(value, (Capture.StatusChangedEventArgs args) => new StatusChangedEventArgs(owner, new ContextStatus(new ContextStatusImplementation(args.Status))));
            remove => PlatformImpl.StatusChanged -= DependencyRegistry<EventHandler<Capture.StatusChangedEventArgs>>.Get(value);
        }

        /// <summary>
        /// Makes the engine handler for a shared handler and registers it, so that remove detaches
        /// the same engine handler that add attached.
        /// </summary>
        private EventHandler<TNative> Wrap<TNative, TArgs>(EventHandler<TArgs> handler, Func<TNative, TArgs> convert)
        {
            // The engine sender is dropped and owner is passed instead; convert runs once for each
            // raised event.
            EventHandler<TNative> wrapper = (sender, args) => handler(owner, convert(args));
            // The key is the shared handler, so a delegate made again from the same method and
            // target equals it and finds this wrapper on remove. The registry is static and shared
            // by all contexts and by every event with the same engine args type.
            DependencyRegistry<EventHandler<TNative>>.Add(handler, wrapper);
            return wrapper;
        }
    }
}
