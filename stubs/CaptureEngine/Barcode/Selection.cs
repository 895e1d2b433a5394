// Stand-in for the capture engine's barcode selection mode: its settings, selection types and
// strategies, and the session that records what was selected. Its listeners are told of each
// selection; a mode on a refused context selects nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Common.Geometry;
using Evsanix.DataCapture.Core.Data;
using Evsanix.DataCapture.Core.Source;

namespace Evsanix.DataCapture.Barcode.Selection.Capture
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Barcode;

    public class BarcodeSelection : DataCaptureMode
    {
        private readonly List<IBarcodeSelectionListener> listeners = new List<IBarcodeSelectionListener>();

        private BarcodeSelection(BarcodeSelectionSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Makes the mode and adds it to the context where one is given.
        /// </summary>
        public static BarcodeSelection Create(DataCaptureContext context, BarcodeSelectionSettings settings)
        {
            var mode = new BarcodeSelection(settings);
            context?.AddMode(mode);
            return mode;
        }

        public static CameraSettings RecommendedCameraSettings => new CameraSettings { PreferredResolution = VideoResolution.FullHd };

        public BarcodeSelectionSettings Settings { get; private set; }

        public BarcodeSelectionSession Session { get; } = new BarcodeSelectionSession();

        public Feedback.BarcodeSelectionFeedback Feedback { get; set; } = Selection.Feedback.BarcodeSelectionFeedback.DefaultFeedback;

        public PointWithUnit? PointOfInterest { get; set; }

        /// <summary>
        /// The listeners the mode tells of its selections, in the order they were added.
        /// </summary>
        public IReadOnlyList<IBarcodeSelectionListener> Listeners => listeners;

        public Task ApplySettingsAsync(BarcodeSelectionSettings settings)
        {
            Settings = settings;
            return Task.CompletedTask;
        }

        public void AddListener(IBarcodeSelectionListener listener)
        {
            if (listener != null && !listeners.Contains(listener)) listeners.Add(listener);
        }

        public void RemoveListener(IBarcodeSelectionListener listener) => listeners.Remove(listener);

        public void Reset() => Session.Reset();

        /// <summary>
        /// Tap selection freezes the camera on a frame; the stand-in camera has none, so there is
        /// nothing to unfreeze.
        /// </summary>
        public void UnfreezeCamera()
        {
        }
    }

    public class BarcodeSelectionSettings : Data.BarcodeModeSettings
    {
        public bool SingleBarcodeAutoDetection { get; set; }

        public IBarcodeSelectionType SelectionType { get; set; } = new BarcodeSelectionTapSelection();
    }

    /// <summary>
    /// What a selection mode has selected: the changes of the last processed frame, the codes
    /// selected now, and how often each code was selected.
    /// </summary>
    public class BarcodeSelectionSession
    {
        private readonly List<Barcode> selected = new List<Barcode>();
        private readonly Dictionary<(string, Data.Symbology), int> counts = new Dictionary<(string, Data.Symbology), int>();

        public IList<Barcode> NewlySelectedBarcodes { get; private set; } = new List<Barcode>();

        public IList<Barcode> NewlyUnselectedBarcodes { get; private set; } = new List<Barcode>();

        public IList<Barcode> SelectedBarcodes => selected.ToList();

        public long FrameSequenceId { get; private set; }

        public int LastProcessedFrameId { get; private set; }

        public int GetCount(Barcode barcode) => counts.TryGetValue(Key(barcode), out var count) ? count : 0;

        /// <summary>
        /// Records the selection changes of one processed frame.
        /// </summary>
        public void Update(long frameSequenceId, int frameId, IList<Barcode> newlySelected, IList<Barcode> newlyUnselected)
        {
            FrameSequenceId = frameSequenceId;
            LastProcessedFrameId = frameId;
            NewlySelectedBarcodes = newlySelected.ToList();
            NewlyUnselectedBarcodes = newlyUnselected.ToList();
            foreach (var barcode in newlyUnselected)
            {
                selected.RemoveAll(b => Key(b) == Key(barcode));
            }
            foreach (var barcode in newlySelected)
            {
                counts[Key(barcode)] = GetCount(barcode) + 1;
                if (!selected.Any(b => Key(b) == Key(barcode))) selected.Add(barcode);
            }
        }

        public void Reset()
        {
            selected.Clear();
            counts.Clear();
            NewlySelectedBarcodes = new List<Barcode>();
            NewlyUnselectedBarcodes = new List<Barcode>();
        }

        private static (string, Data.Symbology) Key(Barcode barcode) => (barcode.Data, barcode.Symbology);
    }

    public interface IBarcodeSelectionListener
    {
        void OnSelectionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);

        void OnSessionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);
    }

    public interface IBarcodeSelectionType
    {
    }

    public interface IBarcodeSelectionStrategy
    {
    }

    public enum BarcodeSelectionFreezeBehavior
    {
        Manual,
        ManualAndAutomatic,
    }

    public enum BarcodeSelectionTapBehavior
    {
        ToggleSelection,
        RepeatSelection,
    }

    public class BarcodeSelectionTapSelection : IBarcodeSelectionType
    {
        public BarcodeSelectionFreezeBehavior FreezeBehavior { get; set; }

        public BarcodeSelectionTapBehavior TapBehavior { get; set; }
    }

    public class BarcodeSelectionAimerSelection : IBarcodeSelectionType
    {
        private BarcodeSelectionAimerSelection()
        {
        }

        public static BarcodeSelectionAimerSelection Create() => new BarcodeSelectionAimerSelection();

        public IBarcodeSelectionStrategy SelectionStrategy { get; set; } = new BarcodeSelectionManualSelectionStrategy();
    }

    public class BarcodeSelectionManualSelectionStrategy : IBarcodeSelectionStrategy
    {
    }

    public class BarcodeSelectionAutoSelectionStrategy : IBarcodeSelectionStrategy
    {
    }
}

namespace Evsanix.DataCapture.Barcode.Selection.Feedback
{
    public class BarcodeSelectionFeedback
    {
        public static BarcodeSelectionFeedback DefaultFeedback => new BarcodeSelectionFeedback { Selection = Core.Common.Feedback.Feedback.DefaultFeedback };

        public Core.Common.Feedback.Feedback Selection { get; set; } = new Core.Common.Feedback.Feedback();
    }
}
