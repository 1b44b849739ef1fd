// Stand-in for LottieSharp's LottieAnimationView, which is not served here. It keeps the
// animation's file, repeat count and playback state that 012 and 014 set and read, but renders
// nothing: a Lottie renderer is not rebuilt.
using System.Windows.Controls;

namespace LottieSharp
{
    public class LottieAnimationView : Control
    {
        public string FileName { get; set; }

        public int RepeatCount { get; set; }

        public double Progress { get; private set; }

        public double Duration { get; private set; }

        public void PlayAnimation()
        {
            Progress = 0;
        }

        public void CancelAnimation()
        {
            Progress = 1;
        }
    }
}
