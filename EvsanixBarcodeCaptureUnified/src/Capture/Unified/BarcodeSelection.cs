using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Barcode Selection mode that allows to perform a selection of barcodes with no immediate
    /// action executed for each recognized code.
    ///
    /// The Barcode Selection mode allows to select one or multiple barcodes, without executing
    /// an action immediately for the selected code. In addition to the visual highlighting,
    /// the Barcode Selection mode by default provides sensory feedback (vibration and sound)
    /// for each selected code. An example of this would be the selection of multiple codes
    /// from a code page, printed on a delivery note.
    /// </summary>
    /// <remarks>
    /// The selection mode supports several methods and workflows for selecting barcodes,
    /// which can also be combined:
    /// -	Automatic. If enabled (toggled on), the code closest to the center of the view will
    ///     be countined automatically.
    /// -	Aimer. Barcodes within a dedicated aimer-frame will be counted.
    /// -	Tap-to-select. Barcodes can be selected by tapping them in the screen.
    ///
    /// Regardless of the selection method, the Barcode Selection mode can keep track of the
    /// amounts of times a code has been selected (count). To facilitate this, excess instances
    /// of the same barcode need to be filtered. For example, by discarding a code that
    /// has just been counted, and is still in view (by enabling one of the built-in
    /// <see cref="BarcodeSelectionSettings.CodeDuplicateFilter">CodeDuplicateFilter</see> options).
    /// </remarks>
    public class BarcodeSelection : IDataCaptureMode
    {
        /// <summary>
        /// A boolean value indicating whether the Barcode Selection mode is supported on the
        /// current device. If not supported, instances of <see cref="BarcodeSelection"/> will
        /// throw a <see cref="MissingMethodException" /> when any method is called.
        /// </summary>
        public static bool IsSupported { get { return Factory.IsSupported; } }

        /// <summary>
        /// Creates an instance of the barcode selection mode and register it with the given data
        /// capture context.
        ///
        /// A barcode selection will have no effect until it is added to a data capture context and at
        /// least one barcode selection type has been selected.
        /// </summary>
        /// <remarks>
        /// As described in the introduction paragraph, the barcode selection is one of the
        /// multiple mode available. Hence, in order to have an own instance of this mode, it should
        /// be registered to the global DataCaptureContext, by means of the <see cref="DataCaptureContext.SetMode"/>,
        /// once it has been created, by calling the method :meth:`DataCaptureContext.SetMode`, after that
        /// the passed context is not null.
        /// </remarks>
        /// <param name="context">The context where to register the barcode selection object.
        /// <param name="settings">The settings describing the barcode selection mode.
        /// <returns></returns>
        /// If <see cref="IsSupported"/> is false, this method will throw a
        /// <see cref="MissingMethodException" />.
        [PublicAPI]
        public static BarcodeSelection Create([CanBeNull] DataCaptureContext context, [NotNull] BarcodeSelectionSettings settings)
        {
            // Checked before construction, so an unsupported device fails fast instead of building
            // a mode with no implementation.
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            // A null context is allowed and leaves the mode unattached; settings must be present
            // because the factory needs them to build the platform mode.
            return new BarcodeSelection(context, ArgumentValidation.RequireNotNull(settings, nameof(settings)));
        }

        /// <summary>
        /// Creates an instance of the barcode selection mode.
        ///
        /// A barcode selection will have no effect until it is added to a data capture context and at
        /// least one barcode selection type has been selected.
        /// </summary>
        /// <remarks>
        /// As described in the introduction paragraph, the barcode selection is one of the
        /// multiple mode available. Hence, in order to have an own instance of this mode, it should
        /// be registered to the global DataCaptureContext, by means of the DataCaptureContext.SetMode,
        /// once it has been created, by calling the method :meth:`DataCaptureContext.SetMode`, after that
        /// the passed context is not null.
        /// </remarks>
        /// <param name="settings">The settings describing the barcode selection mode.
        /// <returns></returns>
        /// <returns> A new instance of the barcode selection mode, not attached to any DataCaptureContext.</returns>
        /// If <see cref="IsSupported"/> is false, this method will throw a
        /// <see cref="MissingMethodException" />.
        [PublicAPI]
        public static BarcodeSelection Create([NotNull] BarcodeSelectionSettings settings)
        {
            // Same support check as the overload that takes a context.
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            // Passes a null context, so the returned mode is not attached to any context until it
            // is added to one.
            return new BarcodeSelection(null, ArgumentValidation.RequireNotNull(settings, nameof(settings)));
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether the barcode selection process is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [PublicAPI]
        public bool Enabled { get { return Current.Enabled; } set { Current.Enabled = value; } }

        /// <summary>
        /// Gets or sets the object that encapsulates feedbacks that can be triggered when a barcode
        /// is selected.
        /// </summary>
        /// <remarks>
        /// By default, beep and vibration are enabled when a barcode is selected.
        /// </remarks>
        [PublicAPI]
        public BarcodeSelectionFeedback Feedback
        {
            // Reading goes through Current and fails the same way when no implementation exists,
            // so only the setter needs its own support check.
            get { return Current.Feedback; }
            set
            {
                // The support check runs before the null check, so an unsupported device reports
                // that first even for a null value.
                if (!IsSupported)
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                // A null feedback is refused; the selection feedback must always hold an object.
                Current.Feedback = ArgumentValidation.RequireNotNull(value, nameof(Feedback));
            }
        }

        /// <summary>
        /// The data capture context this receiver is currently attached to, null if added to no context.
        /// </summary>
        [CanBeNull]
        public DataCaptureContext Context => Current.Context;

        /// <summary>
        /// Null clears the point of interest; the value is passed through to the implementation
        /// unchanged.
        /// </summary>
        public PointWithUnit? PointOfInterest { get { return Current.PointOfInterest; }  set { Current.PointOfInterest = value; } }

        /// <summary>
        /// Updates the barcode selection settings.
        ///
        /// As updating settings involves reconfiguration of the underlying recognition machinery
        /// that potentially can take tens of milliseconds, use this asynchronous
        /// method for updating the settings. The completion handler can be used to update
        /// the capture session, capture overlay, or indicate that processing of new updates may
        /// continue.
        /// </summary>
        /// <returns>
        /// A task that returns once the settings have been applied.
        /// </returns>
        /// <param name="settings">
        /// The settings describing the barcode selection mode.
        /// </param>
        [PublicAPI]
        public Task ApplySettingsAsync([NotNull] BarcodeSelectionSettings settings)
        {
            // The task completes only once the implementation has applied the settings; callers
            // should await it before relying on the new configuration.
            return Current.ApplySettingsAsync(ArgumentValidation.RequireNotNull(settings, nameof(settings)));
        }

        /// <summary>
        /// Gets recommended camera settings for the <see cref="BarcodeSelection"/>.
        /// </summary>
        /// <summary>
        /// The recommended camera settings for the <see cref="BarcodeSelection"/> mode.
        ///
        /// If <see cref="IsSupported"/> is false, this method will throw a
        /// <see cref="MissingMethodException" />.
        /// </summary>
        /// <returns>
        /// The recommended camera settings.
        /// </returns>
        [PublicAPI]
        public static CameraSettings RecommendedCameraSettings {
            get
            {
                // A missing provider and a provider that returns null are both treated as an
                // unsupported platform.
                var settings = BarcodeSelectionAbstract.RecommendedCameraSettings?.Invoke();
                if (settings == null)
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                return settings;
            }
        }

        /// <summary>
        /// Adds a listener to events with barcode selection updates.
        ///
        /// <see cref="AddListener"/> has an effect only if the barcode selection instance has been added
        /// to a <see cref="DataCaptureContext"/>, otherwise listeners will notbe called.
        /// </summary>
        /// <param name="listener">
        /// The listener to add.
        /// </param>
        [PublicAPI]
        public void AddListener([NotNull] IBarcodeSelectionListener listener)
        {
            // Listeners are forwarded to the implementation, which decides when and on what thread
            // they are called.
            Current.AddListener(ArgumentValidation.RequireNotNull(listener, nameof(listener)));
        }

        /// <summary>
        /// Removes a listener previously added with <see cref="AddListener"/>.
        /// </summary>
        /// <param name="listener">
        /// The listener to remove.
        /// </param>
        [PublicAPI]
        public void RemoveListener([NotNull] IBarcodeSelectionListener listener)
        {
            // Null is refused here too, so removal fails loudly instead of silently doing nothing.
            Current.RemoveListener(ArgumentValidation.RequireNotNull(listener, nameof(listener)));
        }

        /// <summary>
        /// Resets the current barcode selection session.
        ///
        /// The reset applies to the current selection session, this includes all recognized codes
        /// that are currently held in the session. Codes are re-registered and recognized again.
        /// It has no effect on the enabled symbologies and symbology settings.
        /// </summary>
        [PublicAPI]
        public void Reset()
        {
            // Clears the session state only; the enabled symbologies and symbology settings are
            // left untouched.
            Current.Reset();
        }

        /// <summary>
        /// Unfreezes the Barcode Capture for the case of tap to select was used for selection.
        ///
        /// Call this method to remove the cached barcodes and unblock the Barcode Capture so that
        /// the new barcodes could be recognised.
        /// Does nothing if the tap to select was not enabled.
        /// </summary>
        [PublicAPI]
        public void UnfreezeCamera()
        {
            // Forwarded as is; per the summary it does nothing when tap selection is not enabled.
            Current.UnfreezeCamera();
        }

        /// <summary>
        /// Occurs when a barcode selection is updated.
        /// </summary>
        [PublicAPI]
        public event EventHandler<BarcodeSelectionEventArgs> SessionUpdated { add { Current.SessionUpdated += value; } remove { Current.SessionUpdated -= value; } }
        
    /// <summary>
    /// Occurs when a barcode selection is updated.
    /// </summary>
    [PublicAPI]
    public event EventHandler<BarcodeSelectionEventArgs> SelectionUpdated { add { Current.SelectionUpdated += value; } remove { Current.SelectionUpdated -= value; } }

    /// <summary>
    /// Every member goes through this, so any use of an instance built without an implementation
    /// throws the same error.
    /// </summary>
    internal BarcodeSelectionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// The factory receives this wrapper so the platform side can hand it back in event
        /// arguments.
        /// </summary>
        internal BarcodeSelection([CanBeNull] DataCaptureContext context, [NotNull] BarcodeSelectionSettings settings)
        {
            // The factory may return null on an unsupported platform; Current turns that into a
            // throw on first use.
            implementation = Factory.Create(context, settings, this);
        }

        /// <summary>
        /// Settable so another factory can be put in place, for example on a platform that supports
        /// the mode.
        /// </summary>
        internal static BarcodeSelectionFactory Factory { get; set; } = new BarcodeSelectionFactory();
        private readonly BarcodeSelectionAbstract implementation;
    }
}
