namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    /// <summary>
    /// Defines represents basic functionality for Sound.
    /// </summary>
    internal abstract class SoundAbstract
    {
    }
}
