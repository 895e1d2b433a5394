namespace Evsanix.DataCapture.Core.Unified.Implementation
{
    /// <summary>
    /// Base of the objects handed to the engine in place of a library object, such as listener
    /// redirectors.
    /// </summary>
    internal abstract class PlatformBase
    {
    }
}
