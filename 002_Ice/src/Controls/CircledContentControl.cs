/*
 * A ContentControl with one extra dependency property, LabelContent, which holds any object and
 * defaults to null, so it can be set from XAML, bound or styled.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ice.Controls
{
    public class CircledContentControl : ContentControl
    {
        public object LabelContent
        {
            get { return GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }

        public static readonly DependencyProperty LabelContentProperty =
            DependencyProperty.Register("LabelContent", typeof(object), typeof(CircledContentControl), new PropertyMetadata(null));
    }
}
