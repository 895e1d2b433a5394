// Stand-in for the capture engine's data capture context. It checks the licence key and refuses
// every key, so its status is never valid and it processes no frames; it keeps its frame source,
// modes and listeners and tells them of its own changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Common;
using Evsanix.DataCapture.Core.Data;
using Evsanix.DataCapture.Core.License;
using Evsanix.DataCapture.Core.Source;

namespace Evsanix.DataCapture.Core.Capture
{
    public class DataCaptureContext
    {
        private readonly List<IDataCaptureContextListener> listeners = new List<IDataCaptureContextListener>();
        private readonly List<IDataCaptureContextFrameListener> frameListeners = new List<IDataCaptureContextFrameListener>();
        private readonly List<DataCaptureMode> modes = new List<DataCaptureMode>();
        private EventHandler<StatusChangedEventArgs> statusChanged;

        internal DataCaptureContext(string licenseKey, string deviceName, string externalId, DataCaptureContextSettings settings)
        {
            Status = CheckLicense(licenseKey);
            DeviceName = deviceName;
            ExternalId = externalId;
            Settings = settings ?? new DataCaptureContextSettings();
        }

        /// <summary>
        /// Generated once per process, as a device keeps its id.
        /// </summary>
        public static string DeviceId { get; } = Guid.NewGuid().ToString("N");

        public static DataCaptureContext ForLicenseKey(string licenseKey) => new DataCaptureContext(licenseKey, null, null, null);

        public static DataCaptureContextBuilder Builder(string licenseKey) => new DataCaptureContextBuilder(licenseKey);

        public ContextStatus Status { get; }

        /// <summary>
        /// No licence is accepted, so there is never any licence information.
        /// </summary>
        public LicenseInfo LicenseInfo => null;

        public string DeviceName { get; }

        public string ExternalId { get; }

        public DataCaptureContextSettings Settings { get; private set; }

        public IFrameSource FrameSource { get; private set; }

        public event EventHandler<FrameSourceChangedEventArgs> FrameSourceChanged;

        public event EventHandler<ModeChangedEventArgs> ModeAdded;

        public event EventHandler<ModeChangedEventArgs> ModeRemoved;

        /// <summary>
        /// The licence is checked when the context is made; a handler added later learns that
        /// status at once.
        /// </summary>
        public event EventHandler<StatusChangedEventArgs> StatusChanged
        {
            add
            {
                statusChanged += value;
                value?.Invoke(this, new StatusChangedEventArgs(Status));
            }
            remove { statusChanged -= value; }
        }

        /// <summary>
        /// Raised for each processed frame; a refused context processes none.
        /// </summary>
        public event EventHandler<FrameProcessingEventArgs> FrameProcessingStarted;

        public event EventHandler<FrameProcessingEventArgs> FrameProcessingFinished;

        public Task SetFrameSourceAsync(IFrameSource frameSource)
        {
            FrameSource = frameSource;
            foreach (var listener in listeners.ToList())
            {
                listener.OnFrameSourceChanged(this, frameSource);
            }
            FrameSourceChanged?.Invoke(this, new FrameSourceChangedEventArgs(frameSource));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A listener added after the licence check learns the status at once.
        /// </summary>
        public void AddListener(IDataCaptureContextListener listener)
        {
            if (listener == null || listeners.Contains(listener)) return;
            listeners.Add(listener);
            listener.OnStatusChanged(this, Status);
        }

        public void RemoveListener(IDataCaptureContextListener listener) => listeners.Remove(listener);

        public void AddFrameListener(IDataCaptureContextFrameListener listener)
        {
            if (listener != null && !frameListeners.Contains(listener)) frameListeners.Add(listener);
        }

        public void RemoveFrameListener(IDataCaptureContextFrameListener listener) => frameListeners.Remove(listener);

        /// <summary>
        /// A mode belongs to one context at a time; one attached to another context is refused.
        /// </summary>
        public void AddMode(DataCaptureMode mode)
        {
            if (mode.Context == this) return;
            if (mode.Context != null)
            {
                throw new InvalidOperationException("The mode is already added to another data capture context.");
            }
            mode.Context = this;
            modes.Add(mode);
            foreach (var listener in listeners.ToList())
            {
                listener.OnModeAdded(this, mode);
            }
            ModeAdded?.Invoke(this, new ModeChangedEventArgs(mode));
        }

        public void RemoveMode(DataCaptureMode mode)
        {
            if (!modes.Remove(mode)) return;
            mode.Context = null;
            foreach (var listener in listeners.ToList())
            {
                listener.OnModeRemoved(this, mode);
            }
            ModeRemoved?.Invoke(this, new ModeChangedEventArgs(mode));
        }

        public void RemoveAllModes()
        {
            foreach (var mode in modes.ToList())
            {
                RemoveMode(mode);
            }
        }

        public void ApplySettings(DataCaptureContextSettings settings) => Settings = settings;

        public void Release()
        {
            RemoveAllModes();
            FrameSource = null;
            listeners.Clear();
            frameListeners.Clear();
        }

        private static ContextStatus CheckLicense(string licenseKey)
        {
            return string.IsNullOrWhiteSpace(licenseKey)
                ? new ContextStatus(401, "No license key was given.", false)
                : new ContextStatus(403, "The license key was refused: this engine accepts no license key.", false);
        }
    }

    public class DataCaptureContextBuilder
    {
        private readonly string licenseKey;
        private string deviceName;
        private string externalId;
        private DataCaptureContextSettings settings;

        internal DataCaptureContextBuilder(string licenseKey)
        {
            this.licenseKey = licenseKey;
        }

        public DataCaptureContextBuilder DeviceName(string name)
        {
            deviceName = name;
            return this;
        }

        public DataCaptureContextBuilder ExternalId(string id)
        {
            externalId = id;
            return this;
        }

        public DataCaptureContextBuilder Settings(DataCaptureContextSettings value)
        {
            settings = value;
            return this;
        }

        public DataCaptureContext Build() => new DataCaptureContext(licenseKey, deviceName, externalId, settings);
    }

    public class DataCaptureContextSettings : PropertyBag
    {
    }

    /// <summary>
    /// A capture mode, attached to at most one context.
    /// </summary>
    public abstract class DataCaptureMode
    {
        public bool Enabled { get; set; } = true;

        public DataCaptureContext Context { get; internal set; }
    }

    public interface IDataCaptureContextListener
    {
        void OnFrameSourceChanged(DataCaptureContext context, IFrameSource frameSource);

        void OnModeAdded(DataCaptureContext context, DataCaptureMode mode);

        void OnModeRemoved(DataCaptureContext context, DataCaptureMode mode);

        void OnStatusChanged(DataCaptureContext context, ContextStatus contextStatus);
    }

    public interface IDataCaptureContextFrameListener
    {
        void OnFrameProcessingStarted(DataCaptureContext context, IFrameData frameData);

        void OnFrameProcessingFinished(DataCaptureContext context, IFrameData frameData);
    }

    public class FrameSourceChangedEventArgs : EventArgs
    {
        public FrameSourceChangedEventArgs(IFrameSource frameSource) => FrameSource = frameSource;

        public IFrameSource FrameSource { get; }
    }

    public class ModeChangedEventArgs : EventArgs
    {
        public ModeChangedEventArgs(DataCaptureMode mode) => Mode = mode;

        public DataCaptureMode Mode { get; }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(ContextStatus status) => Status = status;

        public ContextStatus Status { get; }
    }

    public class FrameProcessingEventArgs : EventArgs
    {
        public FrameProcessingEventArgs(IFrameData frameData) => FrameData = frameData;

        public IFrameData FrameData { get; }
    }

    public static class DataCaptureVersion
    {
        public static string Version => typeof(DataCaptureVersion).Assembly.GetName().Version.ToString();
    }
}

namespace Evsanix.DataCapture.Core.Common
{
    public class ContextStatus
    {
        public ContextStatus(int code, string message, bool valid)
        {
            Code = code;
            Message = message;
            Valid = valid;
        }

        public int Code { get; }

        public string Message { get; }

        public bool Valid { get; }
    }
}

namespace Evsanix.DataCapture.Core.License
{
    /// <summary>
    /// Details of an accepted licence; never made, as every key is refused.
    /// </summary>
    public class LicenseInfo
    {
        internal LicenseInfo()
        {
        }
    }
}

namespace Evsanix.DataCapture.Core.Data
{
    /// <summary>
    /// A frame from a frame source; the stand-in camera produces none.
    /// </summary>
    public interface IFrameData
    {
    }
}

namespace Evsanix.DataCapture.Core.Common.Buffer
{
    public class EncodingRange
    {
        public EncodingRange(string ianaName, int startIndex, int endIndex)
        {
            IanaName = ianaName;
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public string IanaName { get; }

        public int StartIndex { get; }

        public int EndIndex { get; }
    }
}
