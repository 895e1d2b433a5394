/*
 * Tests for the core wrapper types: how contexts are created and what status they report, the
 * camera as a frame source with its states and torch, settings property bags, feedback
 * registration, null checks, and listener removal. Contexts are made with a placeholder key and
 * report an invalid status. Most tests watch a change through both a listener and a .NET event and
 * check that the two agree. ContextListener is internal because BarcodeTests also uses it to
 * record mode additions and removals.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Feedback.Unified;
using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Common.Unified;
using Evsanix.DataCapture.Core.Data.Unified;
using Evsanix.DataCapture.Core.Source.Unified;
using Xunit;
using NativeFeedback = Evsanix.DataCapture.Core.Common.Feedback.Feedback;

namespace FieldLinkMobile.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ContextsFromKeyAndBuilderLearnTheLicenceIsRefused()
        {
            var fromKey = DataCaptureContext.ForLicenseKey("any-key");
            // The builder path is given the same placeholder key, plus a device name, external id
            // and settings, so both ways of creating a context are checked alike.
            var built = DataCaptureContext.Builder("any-key").DeviceName("till 3").ExternalId("store 12")
                .Settings(new DataCaptureContextSettings()).Build();

            foreach (var context in new[] { fromKey, built })
            {
                ContextStatus fromEvent = null;
                context.StatusChanged += (sender, e) => fromEvent = e.Status;
                var listener = new ContextListener();
                context.AddListener(listener);

                // No call is made after attaching, so the asserts depend on the invalid status
                // having already reached both the handler and the listener.
                Assert.False(fromEvent.Valid);
                Assert.NotEqual(200u, fromEvent.Code);
                Assert.NotEmpty(fromEvent.Message);
                Assert.Equal(new object[] { "status", context }, listener.Calls[0]);
                Assert.Null(context.LicenseInfo);
                // Each context is released at the end of its loop pass.
                context.Release();
            }
            Assert.NotEmpty(DataCaptureContext.DeviceId);
            Assert.NotEmpty(DataCaptureVersion.Version);
        }

        [Fact]
        public async Task CameraAsFrameSourceIsReportedAndSettingsKeepTheirProperties()
        {
            var context = DataCaptureContext.ForLicenseKey("any-key");
            var camera = Camera.GetDefaultCamera();
            var listener = new ContextListener();
            context.AddListener(listener);
            FrameSourceChangedEventArgs changed = null;
            context.FrameSourceChanged += (sender, e) => changed = e;

            // Setting the frame source notifies both the event and the listener. The listener's
            // entry is Calls[1], because Calls[0] holds the status delivered when it was attached.
            await context.SetFrameSourceAsync(camera);

            Assert.Same(camera, context.FrameSource);
            Assert.Same(camera, changed.FrameSource);
            Assert.Same(context, changed.DataCaptureContext);
            Assert.Equal(new object[] { "source", context, camera }, listener.Calls[1]);

            var settings = new DataCaptureContextSettings();
            // Stored as the int 30, the value reads back as 30 through the untyped getter, as 30.0
            // through GetProperty<double> and as a long through TryGetProperty.
            settings.SetProperty("frameRate", 30);
            context.ApplySettings(settings);
            Assert.Equal(30, settings.GetProperty("frameRate"));
            Assert.Equal(30.0, settings.GetProperty<double>("frameRate"));
            Assert.True(settings.TryGetProperty("frameRate", out long frameRate) && frameRate == 30);
        }

        [Fact]
        public async Task CameraSwitchesOnAndOffThroughItsStates()
        {
            // The default camera is requested with settings here.
            var camera = Camera.GetDefaultCamera(new CameraSettings { ZoomFactor = 1.5f });
            var listener = new SourceListener();
            camera.AddListener(listener);
            var fromEvent = new List<FrameSourceState>();
            object sender = null;
            EventHandler<FrameSourceStateChangedEventArgs> handler = (s, e) => { sender = s; fromEvent.Add(e.NewState); };
            camera.StateChanged += handler;

            // The switch reports success, and the camera passes through Starting before On and
            // Stopping before Off.
            Assert.True(await camera.SwitchToDesiredStateAsync(FrameSourceState.On));
            Assert.Equal(FrameSourceState.On, camera.CurrentState);
            Assert.True(await camera.SwitchToDesiredStateAsync(FrameSourceState.Off));
            // The handler and listener are detached before the asserts, so the lists hold only the
            // four transitions from the two switches.
            camera.StateChanged -= handler;
            camera.RemoveListener(listener);

            var expected = new[] { FrameSourceState.Starting, FrameSourceState.On, FrameSourceState.Stopping, FrameSourceState.Off };
            Assert.Equal(expected, fromEvent);
            Assert.Equal(expected, listener.States);
            Assert.Same(camera, sender);
            Assert.Equal(new[] { "started", "stopped" }, listener.Observations);
            Assert.Equal(FrameSourceState.Off, camera.DesiredState);
            Assert.Equal(CameraPosition.WorldFacing, camera.Position);
            // Only the world-facing camera exists here; asking for the user-facing one returns
            // null.
            Assert.Null(Camera.GetCamera(CameraPosition.UserFacing));
        }

        [Fact]
        public async Task CameraSettingsAreAppliedAndReadBack()
        {
            var settings = new CameraSettings
            {
                PreferredResolution = VideoResolution.FullHd,
                ZoomFactor = 2.5f,
                ShouldPreferSmoothAutoFocus = true,
                FocusRange = FocusRange.Near,
                FocusGestureStrategy = FocusGestureStrategy.AutoOnLocation,
                ZoomGestureZoomFactor = 3f,
            };
            // Extra settings without a typed property go into the property bag by name.
            settings.SetProperty("exposureTargetBias", 0.5);
            await Camera.GetDefaultCamera().ApplySettingsAsync(settings);

            Assert.Equal(VideoResolution.FullHd, settings.PreferredResolution);
            Assert.Equal(2.5f, settings.ZoomFactor);
            Assert.True(settings.ShouldPreferSmoothAutoFocus);
            // Near was set, but FocusRange reads back as Full after the settings are applied,
            // while every other typed value keeps what was set.
            Assert.Equal(FocusRange.Full, settings.FocusRange);
            Assert.Equal(FocusGestureStrategy.AutoOnLocation, settings.FocusGestureStrategy);
            Assert.Equal(3f, settings.ZoomGestureZoomFactor);
            Assert.Equal(0.5, settings.GetProperty<double>("exposureTargetBias"));
            // Reading an unknown name throws, while TryGetProperty returns false instead.
            Assert.Throws<ArgumentException>(() => settings.GetProperty("unknown"));
            Assert.False(settings.TryGetProperty("unknown", out int _));
        }

        [Fact]
        public void TorchStateReachesListenersAndHandlers()
        {
            var camera = Camera.GetDefaultCamera();
            var states = new List<TorchState>();
            var listener = new SourceListener();
            EventHandler<TorchEventArgs> handler = (s, e) => states.Add(e.State);
            camera.TorchStateChanged += handler;
            camera.AddTorchListener(listener);

            // Each change to the desired torch state is passed on at once, in order, to both the
            // handler and the torch listener.
            camera.DesiredTorchState = TorchState.On;
            camera.DesiredTorchState = TorchState.Off;
            camera.TorchStateChanged -= handler;
            camera.RemoveTorchListener(listener);

            Assert.True(camera.TorchAvailable);
            Assert.Equal(new[] { TorchState.On, TorchState.Off }, states);
            Assert.Equal(new[] { TorchState.On, TorchState.Off }, listener.TorchStates);
        }

        [Fact]
        public void FeedbackFactoryRegistersTheEngineFeedbackBothWays()
        {
            var native = NativeFeedback.DefaultFeedback;
            var feedback = FeedbackFactory.Create(native);

            // Create registers the pair in both directions, so either side can be looked up from
            // the other.
            Assert.Same(feedback, DependencyRegistry<Feedback>.Get(native));
            Assert.Same(native, DependencyRegistry<NativeFeedback>.Get(feedback));
            Assert.NotNull(feedback.Sound);
            Assert.NotNull(feedback.Vibration);
            var sound = new Sound("beep.wav");
            Assert.Same(sound, new Feedback(Vibration.DefaultVibration, sound).Sound);
            // A Feedback built with no arguments has no sound.
            Assert.Null(new Feedback().Sound);
        }

        [Fact]
        public void NullArgumentsAreRefused()
        {
            var context = DataCaptureContext.ForLicenseKey("any-key");
            Assert.Throws<ArgumentNullException>(() => DataCaptureContext.ForLicenseKey(null));
            Assert.Throws<ArgumentNullException>(() => DataCaptureContext.Builder(null));
            Assert.Throws<ArgumentNullException>(() => context.AddListener(null));
            Assert.Throws<ArgumentNullException>(() => context.ApplySettings(null));
            // The task is discarded, so this passes only because ApplySettingsAsync throws on the
            // call itself rather than returning a faulted task.
            Assert.Throws<ArgumentNullException>(() => { _ = Camera.GetDefaultCamera().ApplySettingsAsync(null); });
            Assert.Throws<ArgumentNullException>(() => FeedbackFactory.Create(null));
        }

        [Fact]
        public async Task RemovedListenersHearNothingMore()
        {
            var context = DataCaptureContext.ForLicenseKey("any-key");
            var listener = new ContextListener();
            var changes = 0;
            EventHandler<FrameSourceChangedEventArgs> handler = (s, e) => changes++;
            context.AddListener(listener);
            context.FrameSourceChanged += handler;
            context.RemoveListener(listener);
            context.FrameSourceChanged -= handler;

            await context.SetFrameSourceAsync(Camera.GetDefaultCamera());

            // The one call is the status delivered on attach; nothing arrives after removal.
            Assert.Single(listener.Calls);
            Assert.Equal(0, changes);
        }

        internal class ContextListener : IDataCaptureContextListener
        {
            /// <summary>
            /// Each entry begins with a tag ("source", "added", "removed", "status") followed by
            /// the callback arguments; the status object itself is not kept.
            /// </summary>
            public List<object[]> Calls { get; } = new List<object[]>();

            public void OnFrameSourceChanged(DataCaptureContext context, IFrameSource frameSource) => Calls.Add(new object[] { "source", context, frameSource });

            public void OnModeAdded(DataCaptureContext context, IDataCaptureMode mode) => Calls.Add(new object[] { "added", context, mode });

            public void OnModeRemoved(DataCaptureContext context, IDataCaptureMode mode) => Calls.Add(new object[] { "removed", context, mode });

            public void OnStatusChanged(DataCaptureContext context, ContextStatus contextStatus) => Calls.Add(new object[] { "status", context });
        }

        /// <summary>
        /// Implements both the frame-source and torch listener interfaces, so one instance can
        /// record state changes, observation start and stop, and torch changes.
        /// </summary>
        private class SourceListener : IFrameSourceListener, ITorchListener
        {
            public List<FrameSourceState> States { get; } = new List<FrameSourceState>();

            public List<string> Observations { get; } = new List<string>();

            public List<TorchState> TorchStates { get; } = new List<TorchState>();

            public void OnFrameOutput(IFrameSource source, IFrameData frame)
            {
            }

            public void OnObservationStarted(IFrameSource source) => Observations.Add("started");

            public void OnObservationStopped(IFrameSource source) => Observations.Add("stopped");

            public void OnStateChanged(IFrameSource source, FrameSourceState newState) => States.Add(newState);

            public void OnTorchStateChanged(TorchState state) => TorchStates.Add(state);
        }
    }
}
