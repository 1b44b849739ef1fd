/*
 * A WPF button that plays a state-dependent animation in ConnectButtonAnimationView, using file
 * names supplied through dependency properties. A click in the Off or On state queues a one-shot
 * click animation and raises the normal click. A change to ButtonState queues the animation for
 * the new state. Each queued action is taken off an ObservableCollection in its CollectionChanged
 * handler. Unless an Off animation is involved, the handler first waits out the rest of the
 * running animation, then runs the action on the application dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Mystique.UI.ConnectButton
{
    /// <summary>
    /// Processing is the one state in which clicks do nothing.
    /// </summary>
    public enum AnimatedButtonState
    {
        Off,
        On,
        Processing
    }

    public partial class AnimatedButton : Button
    {
        /// <summary>
        /// Each of the five string properties names the animation file that is loaded into the
        /// animation view for one state or one kind of click.
        /// </summary>
        public static readonly DependencyProperty SwitchedOnAnimationFileNameProperty = DependencyProperty.Register(
            "SwitchedOnAnimationFileName", typeof(string), typeof(AnimatedButton));

        public static readonly DependencyProperty SwitchedOffAnimationFileNameProperty =
            DependencyProperty.Register("SwitchedOffAnimationFileName", typeof(string), typeof(AnimatedButton));

        public static readonly DependencyProperty ProcessingAnimationFileNameProperty =
            DependencyProperty.Register("ProcessingAnimationFileName", typeof(string), typeof(AnimatedButton));

        public static readonly DependencyProperty SwitchedOnButtonClickAnimationFileNameProperty =
            DependencyProperty.Register("SwitchedOnButtonClickAnimationFileName", typeof(string), typeof(AnimatedButton));

        public static readonly DependencyProperty SwitchedOffButtonClickAnimationFileNameProperty =
            DependencyProperty.Register("SwitchedOffButtonClickAnimationFileName", typeof(string), typeof(AnimatedButton));

        /// <summary>
        /// Setting this queues the matching state animation through OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ButtonStateProperty =
            DependencyProperty.Register("ButtonState", typeof(AnimatedButtonState), typeof(AnimatedButton));

        /// <summary>
        /// Pending animation actions. The handler removes the first entry before its first await,
        /// so the collection is empty again by the time Add returns.
        /// </summary>
        private readonly ObservableCollection<Action> animations = new ObservableCollection<Action>();

        public AnimatedButton()
        {
            InitializeComponent();
            // Subscribing here, before anything is added, is what makes queued actions run at all.
            animations.CollectionChanged += AnimationsOnCollectionChanged;
        }

        public string SwitchedOnAnimationFileName
        {
            get => (string) GetValue(SwitchedOnAnimationFileNameProperty);
            set => SetValue(SwitchedOnAnimationFileNameProperty, value);
        }

        public string SwitchedOffAnimationFileName
        {
            get => (string) GetValue(SwitchedOffAnimationFileNameProperty);
            set => SetValue(SwitchedOffAnimationFileNameProperty, value);
        }

        public string ProcessingAnimationFileName
        {
            get => (string) GetValue(ProcessingAnimationFileNameProperty);
            set => SetValue(ProcessingAnimationFileNameProperty, value);
        }

        public string SwitchedOnButtonClickAnimationFileName
        {
            get => (string) GetValue(SwitchedOnButtonClickAnimationFileNameProperty);
            set => SetValue(SwitchedOnButtonClickAnimationFileNameProperty, value);
        }

        public string SwitchedOffButtonClickAnimationFileName
        {
            get => (string) GetValue(SwitchedOffButtonClickAnimationFileNameProperty);
            set => SetValue(SwitchedOffButtonClickAnimationFileNameProperty, value);
        }

        public AnimatedButtonState ButtonState
        {
            get => (AnimatedButtonState) GetValue(ButtonStateProperty);
            set => SetValue(ButtonStateProperty, value);
        }

        public override void EndInit()
        {
            base.EndInit();
            // Starts the Off animation directly, without the queue or the wait, once the
            // properties set in XAML are in place.
            PlayOffAnimation();
        }

        protected override void OnClick()
        {
            switch (ButtonState)
            {
                case AnimatedButtonState.Off:

                    // The click animation is queued before base.OnClick raises Click, so a Click
                    // handler that changes ButtonState queues its state animation after this one.
                    animations.Add(PlaySwitchedOffButtonClickAnimation);
                    base.OnClick();

                    break;

                case AnimatedButtonState.On:
                    animations.Add(PlaySwitchedOnButtonClickAnimation);
                    base.OnClick();

                    break;

                // No animation is queued and base.OnClick is not called, so no Click event is
                // raised.
                case AnimatedButtonState.Processing: break;

                default: throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only ButtonState changes queue an animation.
            if (e.Property != ButtonStateProperty)
            {
                return;
            }
            switch (ButtonState)
            {
                case AnimatedButtonState.Off:
                    animations.Add(PlayOffAnimation);
                    break;
                case AnimatedButtonState.On:
                    animations.Add(PlayOnAnimation);
                    break;
                case AnimatedButtonState.Processing:
                    animations.Add(PlayProcessingAnimation);
                    break;
                // An undefined enum value falls back to the Off animation.
                default:
                    animations.Add(PlayOffAnimation);
                    break;
            }
        }

        private void PlayOnAnimation()
        {
            ConnectButtonAnimationView.FileName = SwitchedOnAnimationFileName;
            ConnectButtonAnimationView.RepeatCount = 0;
            ConnectButtonAnimationView.PlayAnimation();
        }

        private void PlayOffAnimation()
        {
            ConnectButtonAnimationView.FileName = SwitchedOffAnimationFileName;
            ConnectButtonAnimationView.RepeatCount = -1;
            ConnectButtonAnimationView.PlayAnimation();
        }

        private void PlayProcessingAnimation()
        {
            ConnectButtonAnimationView.FileName = ProcessingAnimationFileName;
            ConnectButtonAnimationView.RepeatCount = -1;
            ConnectButtonAnimationView.PlayAnimation();
        }

        private void PlaySwitchedOnButtonClickAnimation()
        {
            ConnectButtonAnimationView.FileName = SwitchedOnButtonClickAnimationFileName;
            ConnectButtonAnimationView.RepeatCount = 0;
            ConnectButtonAnimationView.PlayAnimation();
        }

        private void PlaySwitchedOffButtonClickAnimation()
        {
            ConnectButtonAnimationView.FileName = SwitchedOffButtonClickAnimationFileName;
            ConnectButtonAnimationView.RepeatCount = 0;
            ConnectButtonAnimationView.PlayAnimation();
        }

        private async void AnimationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The Remove below raises this event again, and this check ignores that second
            // notification.
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            // Takes the first entry and removes it before awaiting, so a later Add does not pick
            // up the same action again.
            var nextAnimation = animations.FirstOrDefault();
            if (nextAnimation == null)
            {
                return;
            }

            animations.Remove(nextAnimation);

            // With ConfigureAwait(false), the code after this line may run off the UI thread,
            // which is why the action is run through the dispatcher.
            await AwaitPrevious(nextAnimation.Method.Name).ConfigureAwait(false);

            // Invoke marshals the action onto the UI thread, where the animation view's properties
            // are set.
            Application.Current.Dispatcher.Invoke(() =>
            {
                nextAnimation();
            });
        }

        private async Task AwaitPrevious(string animationName)
        {
            // The method name of the queued delegate is compared with nameof. There is no wait
            // when switching to Off or when an Off or Off-click file is currently loaded, so those
            // changes take effect immediately.
            if (animationName == nameof(PlayOffAnimation) ||
                ConnectButtonAnimationView.FileName == SwitchedOffAnimationFileName ||
                ConnectButtonAnimationView.FileName == SwitchedOffButtonClickAnimationFileName)
            {
                return;
            }

            // This condition holds whenever Progress is not exactly 1. The delay is the remaining
            // time in milliseconds. For example, Duration 2000 and Progress 0.25 give
            // Task.Delay(1500).
            if (Math.Abs(ConnectButtonAnimationView.Progress - 1) > 0)
            {
                await Task.Delay(Convert.ToInt32(ConnectButtonAnimationView.Duration * (1 - ConnectButtonAnimationView.Progress))).ConfigureAwait(false);
            }
        }
    }
}
