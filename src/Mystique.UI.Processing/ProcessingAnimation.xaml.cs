using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Mystique.UI.Processing
{
    /// <summary>
    /// Interaction logic for ProcessingAnimation.xaml
    /// </summary>
    public partial class ProcessingAnimation : UserControl, IDisposable
    {
        private bool disposed;
        /// <summary>
        /// This starting interval of 30000 ms is replaced by PlaybackTimeOut whenever playback
        /// starts.
        /// </summary>
        private readonly System.Timers.Timer timer = new System.Timers.Timer(30000);
        private SafeHandle safeHandle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// Identifies the file name of the Lottie animation.
        /// </summary>
        public static readonly DependencyProperty ProgressAnimationFileNameProperty = DependencyProperty.Register("ProgressAnimationFileName", typeof(string), typeof(ProcessingAnimation));

        /// <summary>
        /// Identifies whether playback is enabled.
        /// </summary>
        public static readonly DependencyProperty PlaybackProperty = DependencyProperty.Register("Playback", typeof(bool), typeof(ProcessingAnimation));

        /// <summary>
        /// Identifies the background colour.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof(Brush), typeof(ProcessingAnimation));

        /// <summary>
        /// Identifies the playback time out.
        /// </summary>
        public static readonly DependencyProperty PlaybackTimeOutProperty = DependencyProperty.Register("PlaybackTimeOut", typeof(double), typeof(ProcessingAnimation));

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessingAnimation"/> class.
        /// </summary>
        public ProcessingAnimation()
        {
            this.InitializeComponent();
            // The highest Z-index draws the overlay above its siblings in the same panel.
            Panel.SetZIndex(this, int.MaxValue);
            ProcessingWatchdog.Spin += PlayProgressAnimation;
            // The timeout fires once per Start rather than repeating.
            this.timer.AutoReset = false;
            this.timer.Elapsed += this.CancelAnimation;
            this.Playback = false;
        }

        /// <summary>
        /// Gets or sets the file name of the Lottie animation.
        /// </summary>
        /// <value>The file name of the Lottie animation.</value>
        public string ProgressAnimationFileName
        {
            get { return (string)GetValue(ProgressAnimationFileNameProperty); }
            set { SetValue(ProgressAnimationFileNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether playback is enabled.
        /// </summary>
        /// <value><c>true</c> if playback is enabled; otherwise, <c>false</c>.</value>
        public bool Playback
        {
            get { return (bool)GetValue(PlaybackProperty); }
            set { SetValue(PlaybackProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background colour.
        /// </summary>
        /// <value>The background color.</value>
        public Brush BackgroundColor
        {
            get { return (Brush)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the playback time out.
        /// </summary>
        /// <value>The playback time out.</value>
        public double PlaybackTimeOut
        {
            get { return (double)GetValue(PlaybackTimeOutProperty); }
            set { SetValue(PlaybackTimeOutProperty, value); }
        }

        /// <summary>
        /// Clean up any resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                ProcessingWatchdog.Spin -= PlayProgressAnimation;
                this.timer.Dispose();
                safeHandle?.Dispose();
            }

            this.disposed = true;
        }

        /// <summary>
        /// This handler reads and writes dependency properties, so Spin must be raised on this
        /// control's UI thread.
        /// </summary>
        private void PlayProgressAnimation(object sender, ProcessingEventArgs processingEventArgs)
        {
            this.ProcessingAnimationView.FileName = this.ProgressAnimationFileName;
            // A repeat count of -1 loops the animation until it is cancelled.
            this.ProcessingAnimationView.RepeatCount = -1;

            if (processingEventArgs.Playback)
            {
                // PlaybackTimeOut is in milliseconds and must be greater than zero, because
                // Interval rejects zero or negative values. Setting Interval on a running timer
                // restarts its count, so each new Spin with Playback true gives a fresh timeout
                // window.
                this.timer.Interval = this.PlaybackTimeOut;
                this.timer.Start();
                this.ProcessingAnimationView.PlayAnimation();
            }
            else
            {
                this.ProcessingAnimationView.CancelAnimation();
            }

            this.Playback = processingEventArgs.Playback;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the work is marshalled to
        /// the UI dispatcher before it touches dependency properties or the view. Invoke blocks
        /// that pool thread until the UI work finishes.
        /// </summary>
        private void CancelAnimation(Object source, System.Timers.ElapsedEventArgs e) => Application.Current.Dispatcher.Invoke(()=>
        {
            // A Spin with Playback false may already have stopped the animation before the timeout
            // fired, so only the timer is stopped.
            if (!this.Playback)
            {
                this.timer.Stop();
                return;
            }
            this.ProcessingAnimationView.CancelAnimation();
            this.Playback = false;
            this.timer.Stop();
        });
    }
}
