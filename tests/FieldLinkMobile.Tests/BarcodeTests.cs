/*
 * Tests for the barcode wrapper layer over the native capture engine: capture and selection modes,
 * their settings and feedback, and how modes are attached to a context. Each test builds the
 * public wrapper types, then reaches the engine object behind a mode through
 * DependencyRegistry<NativeMode>.Get. It calls the engine's listener callbacks directly with
 * hand-built native sessions and checks that the translated results reach both the wrapper's own
 * listeners and its .NET events. The assembly attribute below turns off parallel runs for the
 * entire test assembly. As a result, tests in every class that touch static state, such as
 * Application.Current, the default camera or the registries, never run at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Feedback.Unified;
using Evsanix.DataCapture.Core.Data.Unified;
using Xunit;
using NativeBarcode = Evsanix.DataCapture.Barcode.Data.Barcode;
using NativeCapture = Evsanix.DataCapture.Barcode.Capture.BarcodeCapture;
using NativeCaptureSession = Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSession;
using NativeMode = Evsanix.DataCapture.Core.Capture.DataCaptureMode;
using NativeRange = Evsanix.DataCapture.Core.Common.Buffer.EncodingRange;
using NativeSelection = Evsanix.DataCapture.Barcode.Selection.Capture.BarcodeSelection;
using NativeSymbology = Evsanix.DataCapture.Barcode.Data.Symbology;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FieldLinkMobile.Tests
{
    public class BarcodeTests
    {
        [Fact]
        public void CaptureResultsBehindTheLicenceReachListenersAndEvents()
        {
            // Every context in these tests uses the same placeholder key; mode behaviour does not
            // depend on the licence status.
            var context = DataCaptureContext.ForLicenseKey("any-key");
            var settings = BarcodeCaptureSettings.Create();
            // Symbologies are enabled in the order Upce, Ean13Upca but read back as Ean13Upca,
            // Upce, so EnabledSymbologies keeps its own order.
            settings.EnableSymbologies(new[] { Symbology.Upce, Symbology.Ean13Upca });
            var capture = BarcodeCapture.Create(context, settings);
            var listener = new CaptureListener();
            capture.AddListener(listener);
            BarcodeCaptureEventArgs scanned = null;
            // The event and the listener are both attached to check that one engine callback
            // reaches both.
            capture.BarcodeScanned += (sender, e) => scanned = e;

            var engine = (NativeCapture)DependencyRegistry<NativeMode>.Get(capture);
            // The first barcode has one encoding range covering characters 0 to 13, and the second
            // has none, so both the populated and the empty case are translated.
            var session = new NativeCaptureSession(new[]
            {
                new NativeBarcode("9780306406157", NativeSymbology.Ean13Upca, new[] { new NativeRange("US-ASCII", 0, 13) }),
                new NativeBarcode("01234565", NativeSymbology.Upce, new NativeRange[0]),
            });
            // The wrapper registers exactly one listener on the engine, and calling it stands in
            // for a recognised frame.
            engine.Listeners.Single().OnBarcodeScanned(engine, session, null);

            Assert.Same(context, capture.Context);
            Assert.Equal(new[] { Symbology.Ean13Upca, Symbology.Upce }, settings.EnabledSymbologies);
            Assert.Same(capture, scanned.BarcodeCapture);
            Assert.Same(scanned.Session, listener.Sessions.Single());
            var barcodes = scanned.Session.NewlyRecognizedBarcodes;
            Assert.Equal(new[] { "9780306406157", "01234565" }, barcodes.Select(b => b.Data));
            Assert.Equal(new[] { Symbology.Ean13Upca, Symbology.Upce }, barcodes.Select(b => b.Symbology));
            var range = barcodes[0].EncodingRanges.Single();
            // Range indexes come back as unsigned values, hence the 0u and 13u literals.
            Assert.Equal(("US-ASCII", 0u, 13u), (range.IanaName, range.StartIndex, range.EndIndex));
            Assert.Empty(barcodes[1].EncodingRanges);
            Assert.NotNull(BarcodeCapture.RecommendedCameraSettings);
        }

        [Fact]
        public void SelectionSettingsKeepTypeStrategySymbologiesAndFilter()
        {
            var settings = BarcodeSelectionSettings.Create();
            // A new selection-settings object starts with tap selection.
            Assert.IsType<BarcodeSelectionTapSelection>(settings.SelectionType);

            var aimer = BarcodeSelectionAimerSelection.Create();
            // An aimer selection starts with the manual strategy, and the strategy can be swapped
            // afterwards.
            Assert.IsType<BarcodeSelectionManualSelectionStrategy>(aimer.SelectionStrategy);
            var auto = new BarcodeSelectionAutoSelectionStrategy();
            aimer.SelectionStrategy = auto;
            settings.SelectionType = aimer;
            Assert.Same(aimer, settings.SelectionType);
            Assert.Same(auto, ((BarcodeSelectionAimerSelection)settings.SelectionType).SelectionStrategy);

            // Create stores both the freeze and tap behaviours given to it.
            var tap = BarcodeSelectionTapSelection.Create(BarcodeSelectionFreezeBehavior.ManualAndAutomatic, BarcodeSelectionTapBehavior.RepeatSelection);
            Assert.Equal(BarcodeSelectionFreezeBehavior.ManualAndAutomatic, tap.FreezeBehavior);
            Assert.Equal(BarcodeSelectionTapBehavior.RepeatSelection, tap.TapBehavior);

            settings.EnableSymbology(Symbology.Code128, true);
            // Enabling through the per-symbology settings counts the same as EnableSymbology. As
            // with capture, the list comes back in its own order: Ean8 first, although Code128 was
            // enabled first.
            settings.GetSymbologySettings(Symbology.Ean8).Enabled = true;
            Assert.Equal(new[] { Symbology.Ean8, Symbology.Code128 }, settings.EnabledSymbologies);
            settings.EnableSymbology(Symbology.Code128, false);
            Assert.Equal(new[] { Symbology.Ean8 }, settings.EnabledSymbologies);

            settings.CodeDuplicateFilter = TimeSpan.FromSeconds(1);
            settings.SingleBarcodeAutoDetection = true;
            // The value is stored as the double 2.0 and read back as the int 2, so GetProperty<T>
            // converts numeric types.
            settings.SetProperty("aimerRadius", 2.0);
            Assert.Equal(TimeSpan.FromSeconds(1), settings.CodeDuplicateFilter);
            Assert.True(settings.SingleBarcodeAutoDetection);
            Assert.Equal(2, settings.GetProperty<int>("aimerRadius"));
        }

        [Fact]
        public void SelectionUpdatesBehindTheLicenceReachListenersAndEvents()
        {
            var selection = BarcodeSelection.Create(DataCaptureContext.ForLicenseKey("any-key"), BarcodeSelectionSettings.Create());
            var listener = new SelectionListener();
            selection.AddListener(listener);
            BarcodeSelectionEventArgs selected = null;
            BarcodeSelectionEventArgs updated = null;
            selection.SelectionUpdated += (sender, e) => selected = e;
            selection.SessionUpdated += (sender, e) => updated = e;
            var engine = (NativeSelection)DependencyRegistry<NativeMode>.Get(selection);
            var book = new NativeBarcode("9780306406157", NativeSymbology.Ean13Upca, new NativeRange[0]);
            var other = new NativeBarcode("9781861972712", NativeSymbology.Ean13Upca, new NativeRange[0]);

            // The first update, with frame sequence 1 and last frame 7, selects both books.
            engine.Session.Update(1, 7, new[] { book, other }, new NativeBarcode[0]);
            // OnSelectionUpdated reaches the SelectionUpdated event, with both books as newly
            // selected.
            engine.Listeners.Single().OnSelectionUpdated(engine, engine.Session, null);
            Assert.Same(selection, selected.BarcodeSelection);
            Assert.Equal(new[] { book.Data, other.Data }, selected.Session.NewlySelectedBarcodes.Select(b => b.Data));

            // The second update, with sequence 2 and frame 8, keeps the book selected and
            // unselects the other.
            engine.Session.Update(2, 8, new[] { book }, new[] { other });
            engine.Listeners.Single().OnSessionUpdated(engine, engine.Session, null);
            var session = updated.Session;
            Assert.Equal(new[] { book.Data }, session.SelectedBarcodes.Select(b => b.Data));
            Assert.Equal(new[] { other.Data }, session.NewlyUnselectedBarcodes.Select(b => b.Data));
            var selectedBook = session.SelectedBarcodes[0];
            // Counts add up across updates: the book was selected in both updates, giving 2, and
            // the other only in the first, giving 1.
            Assert.Equal(2, session.GetCount(selectedBook));
            Assert.Equal(1, session.GetCount(session.NewlyUnselectedBarcodes[0]));
            Assert.Equal((2L, 8), (session.FrameSequenceId, session.LastProcessedFrameId));
            // The listener hears the two callbacks in the order they were raised.
            Assert.Equal(new[] { "selection", "session" }, listener.Calls);

            // The session read earlier reflects the reset, so the wrapper session reads engine
            // state live: no barcodes are selected and every count is 0.
            selection.Reset();
            Assert.Empty(session.SelectedBarcodes);
            Assert.Equal(0, session.GetCount(selectedBook));
        }

        [Fact]
        public void SelectionFeedbackIsReplacedAndReadBack()
        {
            var selection = BarcodeSelection.Create(BarcodeSelectionSettings.Create());
            var feedback = selection.Feedback;
            // The Feedback getter returns the same object each time, so changes made through it
            // persist.
            Assert.Same(feedback, selection.Feedback);
            var replacement = new Feedback(Vibration.DefaultVibration, new Sound("select.wav"));
            feedback.Selection = replacement;
            Assert.Same(replacement, feedback.Selection);

            var other = new BarcodeSelectionFeedback();
            selection.Feedback = other;
            Assert.Same(other, selection.Feedback);
            // The mode's feedback can be replaced but never set to null.
            Assert.Throws<ArgumentNullException>(() => selection.Feedback = null);
        }

        [Fact]
        public void ModesAreAddedAndRemovedAndBelongToOneContext()
        {
            var context = DataCaptureContext.ForLicenseKey("any-key");
            var listener = new CoreTests.ContextListener();
            context.AddListener(listener);
            var added = new List<IDataCaptureMode>();
            var removed = new List<IDataCaptureMode>();
            context.ModeAdded += (sender, e) => added.Add(e.Mode);
            context.ModeRemoved += (sender, e) => removed.Add(e.Mode);

            // Creating a mode with a context adds it at once, so the capture comes first in the
            // added list.
            var capture = BarcodeCapture.Create(context, BarcodeCaptureSettings.Create());
            var selection = BarcodeSelection.Create(BarcodeSelectionSettings.Create());
            // A mode created without a context has none until AddMode is called.
            Assert.Null(selection.Context);
            context.AddMode(selection);
            var other = DataCaptureContext.ForLicenseKey("any-key");
            // A mode already in one context cannot be added to another.
            Assert.Throws<InvalidOperationException>(() => other.AddMode(capture));
            context.RemoveMode(capture);
            // RemoveAllModes removes the selection that is still left, so removals end in the same
            // order as additions.
            context.RemoveAllModes();

            Assert.Equal(new IDataCaptureMode[] { capture, selection }, added);
            Assert.Equal(new IDataCaptureMode[] { capture, selection }, removed);
            // The listener's first call is the status delivered when it was attached, followed by
            // two adds and two removes.
            Assert.Equal(new[] { "status", "added", "added", "removed", "removed" }, listener.Calls.Select(c => c[0]));
            Assert.Null(capture.Context);
            // Once removed, the capture is free to join another context.
            other.AddMode(capture);
            Assert.Same(other, capture.Context);
        }

        [Fact]
        public void ModesRefuseNullsAndRemovedListenersHearNothing()
        {
            Assert.Throws<ArgumentNullException>(() => BarcodeSelection.Create(null));
            // A null context is allowed, as the next line shows, but null settings are refused.
            Assert.Throws<ArgumentNullException>(() => BarcodeCapture.Create(null, null));
            var capture = BarcodeCapture.Create(null, BarcodeCaptureSettings.Create());
            Assert.Throws<ArgumentNullException>(() => capture.AddListener(null));
            var listener = new CaptureListener();
            capture.AddListener(listener);
            // The listener is removed before the engine fires, so it must receive no session.
            capture.RemoveListener(listener);

            var engine = (NativeCapture)DependencyRegistry<NativeMode>.Get(capture);
            engine.Listeners.Single().OnBarcodeScanned(engine, new NativeCaptureSession(new NativeBarcode[0]), null);

            Assert.Empty(listener.Sessions);
        }

        /// <summary>
        /// Records each scanned session and ignores session updates.
        /// </summary>
        private class CaptureListener : IBarcodeCaptureListener
        {
            public List<BarcodeCaptureSession> Sessions { get; } = new List<BarcodeCaptureSession>();

            public void OnBarcodeScanned(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData) => Sessions.Add(session);

            public void OnSessionUpdated(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData)
            {
            }
        }

        /// <summary>
        /// Records only the order of callbacks, for the selection test.
        /// </summary>
        private class SelectionListener : IBarcodeSelectionListener
        {
            public List<string> Calls { get; } = new List<string>();

            public void OnSelectionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData) => Calls.Add("selection");

            public void OnSessionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData) => Calls.Add("session");
        }
    }
}
