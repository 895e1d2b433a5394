// Stand-in for the capture engine's feedback: sound and vibration descriptions. The device
// stand-in has no speaker or motor, so emitting plays nothing.
namespace Evsanix.DataCapture.Core.Common.Feedback
{
    public class Sound
    {
        public Sound()
        {
        }

        public Sound(string resource)
        {
            Resource = resource;
        }

        public string Resource { get; }
    }

    public class Vibration
    {
        public static Vibration DefaultVibration { get; } = new Vibration();
    }

    public class Feedback
    {
        public Feedback()
        {
        }

        public Feedback(Vibration vibration, Sound sound)
        {
            Vibration = vibration;
            Sound = sound;
        }

        public static Feedback DefaultFeedback => new Feedback(Vibration.DefaultVibration, new Sound());

        public Sound Sound { get; }

        public Vibration Vibration { get; }

        public void Emit()
        {
        }

        public void Release()
        {
        }
    }
}
