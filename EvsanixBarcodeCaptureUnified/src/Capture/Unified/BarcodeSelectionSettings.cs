using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;
using JetBrains.Annotations;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// The settings object for the Barcode Selection mode.
    /// 
    /// A Barcode Selection is counting barcodes placed within its aimer viewfinder. The settings are
    /// common to the three selection modes provided (manual, auto and aimer), but there are settings
    /// specific to each mode:
    /// Auto mode: <see cref="SingleBarcodeAutoDetection">SingleBarcodeAutoDetection</see>
    /// Aimer mode: <see cref="BarcodeSelectionAimerSelection">BarcodeSelectionAimerSelection</see>
    /// Manual mode: <see cref="BarcodeSelectionTapSelection">BarcodeSelectionTapSelection</see>combines the following settings: <see cref="BarcodeSelectionFreezeBehavior">BarcodeSelectionFreezeBehavior</see>,
    /// <see cref="BarcodeSelectionTapBehavior">BarcodeSelectionTapBehavior</see>.
    /// </summary>
    public class BarcodeSelectionSettings
    {
        /// <summary>
        /// A boolean value indicating whether the Barcode Selection mode settings is supported on the
        /// current device. If not supported, instances of <see cref="BarcodeSelectionSettings"/> will
        /// throw a <see cref="MissingMethodException" />.
        /// </summary>
        public static bool IsSupported { get { return Factory.IsSupported; } }

        /// <summary>
        /// Returns the per symbology settings held by the implementation; changes take effect only
        /// after the settings are applied to the mode.
        /// </summary>
        public SymbologySettings GetSymbologySettings(Symbology symbology)
        {
            return Current.GetSymbologySettings(symbology);
        }

        /// <summary>
        /// Time filter interval for which the codes with the same content will be filtered out.
        /// </summary>
        /// <remarks>
        /// If you have two different codes in the image(e.g. poster and tag below it) with the same encoded data, you might be interested in turning this on to eliminate
        /// the duplicate scanning. It reduces the time of how long the code must be visible to be scanned one more time.
        /// 
        /// Be careful with this filter if you need to scan big amount of the same codes (e.g.: tickets) - by default the filter is 0, so the recognition works the same way
        /// as before and this filter must be set explicitly.
        /// 
        /// If this filter is set to TimeSpan.Zero (set by default), no filter is applied on the reading.
        /// 
        /// Default value of this property is TimeSpan.Zero.
        /// </remarks>
        /// <value>
        /// The time filter.
        /// </value>
        [PublicAPI]
        public TimeSpan CodeDuplicateFilter { get { return Current.CodeDuplicateFilter; } set { Current.CodeDuplicateFilter = value; } }
        
        /// <summary>
        /// Gets a list of the symbologies that are enabled.
        /// 
        /// Default value of this property is empty.
        /// </summary>
        /// <value>
        /// The enabled symbologies.
        /// </value>
        [NotNull]
        [PublicAPI]
        public ICollection<Symbology> EnabledSymbologies { get { return Current.EnabledSymbologies; } }

        /// <summary>
        /// Enables the symbologies contained in the collection passed as argument.
        /// </summary>
        /// <param name="symbologies">Symbologies.</param>
        [PublicAPI]
        public void EnableSymbologies([NotNull] ICollection<Symbology> symbologies)
        {
            // The collection is passed on without a null check.
            Current.EnableSymbologies(symbologies);
        }

        /// <summary>
        /// Enables/disables the given symbology.
        /// 
        /// Default value for each symbology is reported on the documentation of each Symbology value.
        /// </summary>
        [PublicAPI]
        public void EnableSymbology(Symbology symbology, bool enabled)
        {
            // Passing false disables the symbology; EnabledSymbologies reflects the result.
            Current.EnableSymbology(symbology, enabled);
        }

        /// <summary>
        /// A boolean value indicating whether single barcode auto detection mode should be enabled.
        /// 
        /// Default value of this property is <c>false</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if single barcode auto detection mode; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// In this mode, a barcode can only be selected when it is closest to the center. The selection
        /// will trigger after a delay of 0.5s if a barcode remains the closest to the center.
        /// Selection of a barcode is immediate once a different barcode becomes the closest to the
        /// center.
        /// </remarks>
        [PublicAPI]
        public bool SingleBarcodeAutoDetection { get { return Current.SingleBarcodeAutoDetection; } set { Current.SingleBarcodeAutoDetection = value; } }

        /// <summary>
        /// Gets or sets the object that represents how barcodes are selected (e.g. by tapping the barcode or using an aimer drawn on the preview).
        /// 
        /// </summary>
        /// <value>
        /// The selection type.
        /// </value>
        /// <remarks> By default, the <see cref="SelectionType"/> is <see cref="BarcodeSelectionTapSelection"/>.</remarks>
        [PublicAPI]
        public IBarcodeSelectionType SelectionType
        {
            get { return Current.SelectionType; }
            set
            {
                if (!IsSupported)
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                // Null is refused, so a settings object always has a selection type.
                Current.SelectionType = ArgumentValidation.RequireNotNull(value, nameof(SelectionType));
            }
        }

        /// <summary>
        /// Set the value of a (possibly) experimental property.
        /// They will be moved out of the experimental state sooner or later and share the namespace with other
        /// settings. Please read the narrative documentation for details.
        /// </summary>
        /// <param name="name">The name of the setting. Must not be null.</param>
        /// <param name="value">The new value to assign to the setting. Must be an integer, bool, string, float or double.</param>
        [PublicAPI]
        public void SetProperty([NotNull] string name, [CanBeNull] object value)
        {
            // The value may be null; the name must not be.
            Current.SetProperty(ArgumentValidation.RequireNotNull(name, nameof(name)), value);
        }

        /// <summary>
        /// Retreive the current value of the specified (possibly) experimental property.
        /// </summary>
        /// <param name="name">The name of the property. Must not be null.</param>
        /// <returns>The current value of the property.</returns>
        /// <exception cref="ArgumentException">Thrown in case of an unknown property name.</exception>
        [PublicAPI]
        [CanBeNull]
        public object GetProperty([NotNull] string name)
        {
            return Current.GetProperty(ArgumentValidation.RequireNotNull(name, nameof(name)));
        }

        /// <summary>
        /// Retrieve the current value of a (possibly) experimental property, converting it to the correct type.
        /// </summary>
        /// <typeparam name="T">The desired type of the value. Must be an integer, bool, string, float or double.</typeparam>
        /// <param name="name">The name of the property. Must not be null.</param>
        /// <returns>The current value of the property.</returns>
        /// <exception cref="ArgumentException">Thrown in case of an unknown property name.</exception>
        /// <exception cref="InvalidCastException">Thrown in case the current value of this property cannot be converted to T.</exception>
        [PublicAPI]
        [CanBeNull]
        public T GetProperty<T>([NotNull] string name)
        {
            // Use this instead of casting the untyped result; for example a stored 2.0 may come
            // back as an integer and a cast to double then fails.
            return Current.GetProperty<T>(ArgumentValidation.RequireNotNull(name, nameof(name)));
        }

        /// <summary>
        /// Retrieve the current value of a (possibly) experimental property, converting it to the correct type.
        /// 
        /// When getting typed properties, you should consider using this method
        /// instead of manual casting of the result of the untyped overload of this
        /// method in order to workaround JSON deserializer conversion unpredictability
        /// with specific values (e.g. casting double that has zero fraction part to integer
        /// will fail because deserializer decides to store the result as an integer).
        /// </summary>
        /// <typeparam name="T">The desired type of the value. Must be an integer, bool, string, float or double.</typeparam>
        /// <param name="name">The name of the property. Must not be null.</param>
        /// <param name="result">The current value of the property when method returns.</param>
        /// <returns>A boolean indicating success or failure.</returns>
        [PublicAPI]
        public bool TryGetProperty<T>([NotNull] string name, out T result)
        {
            // Returns false instead of throwing when the value cannot be read as T.
            return Current.TryGetProperty(ArgumentValidation.RequireNotNull(name, nameof(name)), out result);
        }

        /// <summary>
        /// Tap selection is set as the default only when an implementation exists, because the
        /// setter would throw otherwise.
        /// </summary>
        internal BarcodeSelectionSettings()
        {
            implementation = Factory.Create(this);
            if (implementation != null)
            {
                // Creates the default selection type; on an unsupported device this step is
                // skipped.
                SelectionType = BarcodeSelectionTapSelection.Create();
            }
        }

        public static BarcodeSelectionSettings Create()
        {
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            return new BarcodeSelectionSettings();
        }

        /// <summary>
        /// Fails on first use when the factory produced nothing.
        /// </summary>
        internal BarcodeSelectionSettingsAbstract Current =>
            implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeSelectionSettingsFactory Factory { get; set; } = new BarcodeSelectionSettingsFactory();
        private readonly BarcodeSelectionSettingsAbstract implementation;

    }
}
