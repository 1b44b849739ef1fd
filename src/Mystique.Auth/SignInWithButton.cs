/*
 * Extends the WPF Button with three dependency properties, an image source, a width and a height,
 * that styles and templates can bind to for the button's image. Each CLR property only forwards to
 * GetValue and SetValue, and the name given to Register matches the property name, which XAML
 * binding relies on. No metadata is registered, so width and height default to 0 and the source
 * defaults to null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mystique.Auth
{
    public class SignInWithButton : Button
    {
        public ImageSource SignInWithButtonImageSource
        {
            get { return (ImageSource)GetValue(SignInWithButtonImageSourceProperty); }
            set { SetValue(SignInWithButtonImageSourceProperty, value); }
        }

        public static readonly DependencyProperty SignInWithButtonImageSourceProperty =
            DependencyProperty.Register("SignInWithButtonImageSource", typeof(ImageSource), typeof(SignInWithButton));

        public double SignInWithButtonImageWidth
        {
            get { return (double)GetValue(SignInWithButtonImageWidthProperty); }
            set { SetValue(SignInWithButtonImageWidthProperty, value); }
        }

        public static readonly DependencyProperty SignInWithButtonImageWidthProperty =
            DependencyProperty.Register("SignInWithButtonImageWidth", typeof(double), typeof(SignInWithButton));

        public double SignInWithButtonImageHeight
        {
            get { return (double)GetValue(SignInWithButtonImageHeightProperty); }
            set { SetValue(SignInWithButtonImageHeightProperty, value); }
        }

        public static readonly DependencyProperty SignInWithButtonImageHeightProperty =
            DependencyProperty.Register("SignInWithButtonImageHeight", typeof(double), typeof(SignInWithButton));

    }
}
