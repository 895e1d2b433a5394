/*
 * Adapts a unified torch listener to the platform torch callback, converting each reported state
 * with FromNative before forwarding it.
 */
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Source;
using Evsanix.DataCapture.Core.Unified.Implementation;

namespace Evsanix.DataCapture.Core.Source.Unified.Implementation
{
    internal class TorchListenerRedirector : PlatformBase, Source.ITorchListener
    {
        private Unified.ITorchListener listener;

        /// <summary>
        /// Stores the listener as given; CameraImplementation creates one redirector per torch
        /// listener and reuses it.
        /// </summary>
        internal TorchListenerRedirector(Unified.ITorchListener listener)
        {
            this.listener = listener;
        }

        public void OnTorchStateChanged(Source.TorchState state)
        {
            listener.OnTorchStateChanged(state.FromNative());
        }
    }
}
