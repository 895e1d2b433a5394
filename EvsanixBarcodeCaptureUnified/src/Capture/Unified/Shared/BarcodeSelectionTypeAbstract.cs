using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelectionTapSelection"/>.
    /// </summary>
    internal abstract class BarcodeSelectionTapSelectionAbstract
    {
        public abstract BarcodeSelectionFreezeBehavior FreezeBehavior { get; set; }

        public abstract BarcodeSelectionTapBehavior TapBehavior { get; set; }
    }

    /// <summary>
    /// Factory for BarcodeSelectionTapSelection.
    /// </summary>
    internal class BarcodeSelectionTapSelectionFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionTapSelectionAbstract Create(BarcodeSelectionTapSelection tapSelection)
        {
            return new BarcodeSelectionTapSelectionImplementation(tapSelection);
        }

        public virtual BarcodeSelectionTapSelectionAbstract Create(BarcodeSelectionFreezeBehavior freezeBehavior, BarcodeSelectionTapBehavior tapBehavior, BarcodeSelectionTapSelection tapSelection)
        {
            return new BarcodeSelectionTapSelectionImplementation(tapSelection) { FreezeBehavior = freezeBehavior, TapBehavior = tapBehavior };
        }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelectionAimerSelection"/>.
    /// </summary>
    internal abstract class BarcodeSelectionAimerSelectionAbstract
    {
        public abstract IBarcodeSelectionStrategy SelectionStrategy { get; set; }
    }

    /// <summary>
    /// Factory for BarcodeSelectionAimerSelection.
    /// </summary>
    internal class BarcodeSelectionAimerSelectionFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionAimerSelectionAbstract Create(BarcodeSelectionAimerSelection aimerSelection)
        {
            return new BarcodeSelectionAimerSelectionImplementation(aimerSelection);
        }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelectionManualSelectionStrategy"/>.
    /// </summary>
    internal abstract class BarcodeSelectionManualSelectionStrategyAbstract
    {
    }

    /// <summary>
    /// Factory for BarcodeSelectionManualSelectionStrategy.
    /// </summary>
    internal class BarcodeSelectionManualSelectionStrategyFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionManualSelectionStrategyAbstract Create(BarcodeSelectionManualSelectionStrategy strategy)
        {
            return new BarcodeSelectionManualSelectionStrategyImplementation(strategy);
        }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelectionAutoSelectionStrategy"/>.
    /// </summary>
    internal abstract class BarcodeSelectionAutoSelectionStrategyAbstract
    {
    }

    /// <summary>
    /// Factory for BarcodeSelectionAutoSelectionStrategy.
    /// </summary>
    internal class BarcodeSelectionAutoSelectionStrategyFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionAutoSelectionStrategyAbstract Create(BarcodeSelectionAutoSelectionStrategy strategy)
        {
            return new BarcodeSelectionAutoSelectionStrategyImplementation(strategy);
        }
    }
}
