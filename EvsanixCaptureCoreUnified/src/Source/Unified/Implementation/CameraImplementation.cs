/*
 * Adapts the platform camera to the unified camera API by holding one platform Source.Camera and
 * translating every value, listener and event between the two sets of types. Each constructor
 * obtains the platform camera and, when one exists, records it in DependencyRegistry as the key
 * for the unified Camera, under both the IFrameSource and the Camera registries. Callbacks later
 * use these entries to hand subscribers the unified camera rather than the platform one. Listeners
 * and event handlers are wrapped in redirector objects or lambdas, which are stored in the
 * registry keyed by the caller's object so that a later remove finds the same wrapper that was
 * added.
 */
using System;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Data.Unified.Implementation;
using Evsanix.DataCapture.Core.Source.Unified.Shared;

namespace Evsanix.DataCapture.Core.Source.Unified.Implementation
{
    internal class CameraImplementation : CameraAbstract
    {
        public Source.Camera PlatformImpl { get; private set; }

        /// <summary>
        /// When the platform returns no camera, PlatformImpl stays null and nothing is registered,
        /// so every forwarding member below throws in RequireNotNull and every event add does
        /// nothing.
        /// </summary>
        public CameraImplementation(Camera camera)
        {            
            PlatformImpl = Evsanix.DataCapture.Core.Source.Camera.GetDefaultCamera();
            if (PlatformImpl != null)
            {
                DependencyRegistry<IFrameSource>.Add(PlatformImpl, camera);
                DependencyRegistry<Camera>.Add(PlatformImpl, camera);
            }
        }        

        /// <summary>
        /// Chains to the default constructor, so registration happens first; a null settings
        /// argument, or settings whose implementation is not a CameraSettingsImplementation, is
        /// skipped.
        /// </summary>
        public CameraImplementation(Camera camera, CameraSettings settings) : this(camera)
        {
            var cameraSettings = settings?.Current as CameraSettingsImplementation;
            if (cameraSettings != null)
            {
                PlatformImpl?.ApplySettingsAsync(cameraSettings.PlatformImpl);
            }
        }

        /// <summary>
        /// Does not chain to the default constructor; it selects the platform camera by the
        /// converted position and repeats the same registration.
        /// </summary>
        public CameraImplementation(Camera camera, CameraPosition position)
        {
            PlatformImpl = Evsanix.DataCapture.Core.Source.Camera.GetCamera(position.ToNative());

            if (PlatformImpl != null)
            {
                DependencyRegistry<IFrameSource>.Add(PlatformImpl, camera);
                DependencyRegistry<Camera>.Add(PlatformImpl, camera);
            }
        }

        /// <summary>
        /// Each state read converts the platform enum with FromNative, and RequireNotNull throws,
        /// naming Camera, when no platform camera was obtained.
        /// </summary>
        public override FrameSourceState DesiredState => ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).DesiredState.FromNative();

        public override FrameSourceState CurrentState => ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).CurrentState.FromNative();

        public override CameraPosition Position => ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).Position.FromNative();

        public override bool TorchAvailable => ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).TorchAvailable;

        public override TorchState DesiredTorchState
        {
            get => ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).DesiredTorchState.FromNative();
            set => ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).DesiredTorchState = value.ToNative();
        }

        /// <summary>
        /// A listener keeps one redirector: the first add creates and registers it and later adds
        /// reuse it, so RemoveListener can look up that same object to detach it from the platform
        /// camera. A null listener is ignored.
        /// </summary>
        public override void AddListener(IFrameSourceListener listener)
        {
            if (listener == null) return;
            FrameSourceListenerRedirector redirector;
            if (DependencyRegistry<FrameSourceListenerRedirector>.TryGet(listener, out redirector) && redirector != null)
            {
                ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).AddListener(redirector);
            }
            else
            {
                redirector = new FrameSourceListenerRedirector(listener);
                DependencyRegistry<FrameSourceListenerRedirector>.Add(listener, redirector);

                ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).AddListener(redirector);
            }
        }

        /// <summary>
        /// Reuses a registered redirector in the same way as AddListener, keyed by the torch
        /// listener.
        /// </summary>
        public override void AddTorchListener(ITorchListener listener)
        {
            TorchListenerRedirector redirector;
            if (DependencyRegistry<TorchListenerRedirector>.TryGet(listener, out redirector) && redirector != null)
            {
                ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).AddTorchListener(redirector);

            }
            else
            {
                redirector = new TorchListenerRedirector(listener);
                DependencyRegistry<TorchListenerRedirector>.Add(listener, redirector);

                ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).AddTorchListener(redirector);
            }
        }

        /// <summary>
        /// Settings backed by another implementation type are ignored, and the task completes
        /// without touching the camera.
        /// </summary>
        public override async Task ApplySettingsAsync(CameraSettings settings)
        {
            var cameraSettings = settings.Current as CameraSettingsImplementation;
            if (cameraSettings != null)
            {
                await ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).ApplySettingsAsync(cameraSettings.PlatformImpl);
            }
        }

        public override void RemoveListener(IFrameSourceListener listener)
        {
            if (listener == null) return;
            // Looks up the redirector registered by AddListener, because the platform camera holds
            // that object and not the unified listener.
            ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).RemoveListener(DependencyRegistry<FrameSourceListenerRedirector>.Get(listener));
        }

        public override void RemoveTorchListener(ITorchListener listener)
        {
            ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).RemoveTorchListener(DependencyRegistry<TorchListenerRedirector>.Get(listener));
        }

        /// <summary>
        /// Converts the unified state to the platform enum and returns the platform's result
        /// unchanged.
        /// </summary>
        public override async Task<bool> SwitchToDesiredStateAsync(FrameSourceState state)
        {
            return await ArgumentValidation.RequireNotNull(PlatformImpl, nameof(Camera)).SwitchToDesiredStateAsync(state.ToNative());
        }

        /// <summary>
        /// Each unified handler is wrapped in a lambda stored under the handler itself, so remove
        /// can detach the exact wrapper; when PlatformImpl is null, add and remove both do nothing.
        /// </summary>
        public override event EventHandler<FrameOutputEventArgs> FrameOutput 
        { 
            add 
            { 
                if(PlatformImpl != null)
                {
                    // The wrapper replaces the platform sender with its registered unified Camera
                    // when there is one, falls back to the raw sender otherwise, and translates
                    // the source and frame data to unified types.
                    DependencyRegistry <EventHandler<Source.FrameOutputEventArgs>>.Add(value, (sender, args) => 
                    {
                        Camera cameraSender;
                        DependencyRegistry<Camera>.TryGet(sender, out cameraSender);
                        value(cameraSender ?? sender, new FrameOutputEventArgs(DependencyRegistry<IFrameSource>.Get(args.Source), new FrameDataImplementation(args.FrameData)));
                    });
                    PlatformImpl.FrameOutput += DependencyRegistry<EventHandler<Source.FrameOutputEventArgs>>.Get(value);
                }
            }
            remove
            {
                EventHandler<Evsanix.DataCapture.Core.Source.FrameOutputEventArgs> handler;
                // Handlers never added, or added while PlatformImpl was null, have no registry
                // entry and are ignored.
                if (PlatformImpl != null && DependencyRegistry<EventHandler<Source.FrameOutputEventArgs>>.TryGet(value, out handler) && handler != null)
                {
                    PlatformImpl.FrameOutput -= handler;
                }
            }
        }

        /// <summary>
        /// Same wrapping scheme as FrameOutput, and the new state is also converted with
        /// FromNative.
        /// </summary>
        public override event EventHandler<FrameSourceStateChangedEventArgs> StateChanged 
        { 
            add 
            {
                if (PlatformImpl != null)
                {
                    DependencyRegistry<EventHandler<Source.FrameSourceStateChangedEventArgs>>.Add(value, (sender, args) => 
                    {
                        Camera cameraSender;
                        DependencyRegistry<Camera>.TryGet(sender, out cameraSender);
                        value(cameraSender ?? sender, new FrameSourceStateChangedEventArgs(DependencyRegistry<IFrameSource>.Get(args.Source), args.NewState.FromNative()));
                    });
                    PlatformImpl.StateChanged += DependencyRegistry<EventHandler<Source.FrameSourceStateChangedEventArgs>>.Get(value);
                }
            }
            remove
            {
                EventHandler<Source.FrameSourceStateChangedEventArgs> handler;
                if (PlatformImpl != null && DependencyRegistry<EventHandler<Source.FrameSourceStateChangedEventArgs>>.TryGet(value, out handler) && handler != null)
                {
                    PlatformImpl.StateChanged -= handler;
                }
            }

        }

        /// <summary>
        /// Same scheme again; torch arguments carry no source, so only the state is converted.
        /// </summary>
        public override event EventHandler<TorchEventArgs> TorchStateChanged 
        { 
            add 
            {
                if (PlatformImpl != null)
                {
                    DependencyRegistry<EventHandler<Source.TorchEventArgs>>.Add(value, (sender, args) => 
                    {
                        Camera cameraSender;
                        DependencyRegistry<Camera>.TryGet(sender, out cameraSender);
                        value(cameraSender ?? sender, new TorchEventArgs(args.State.FromNative()));
                    });
                    PlatformImpl.TorchStateChanged += DependencyRegistry<EventHandler<Source.TorchEventArgs>>.Get(value);
                }
            }
            remove
            {
                EventHandler<Source.TorchEventArgs> handler;
                if (PlatformImpl != null && DependencyRegistry<EventHandler<Source.TorchEventArgs>>.TryGet(value, out handler) && handler != null)
                {
                    PlatformImpl.TorchStateChanged -= handler;
                }
            }

        }
    }
}
