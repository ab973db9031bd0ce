/*
 * A menu item whose template may hold a second button for an alternate action. Clicking that
 * button sets a flag and raises a synthetic left mouse-up on the item, so the item's normal mouse
 * handling leads to OnClick. OnClick sees the flag, clears it, runs AlternateActionCommand instead
 * of the normal click, and raises the bubbling AlternateActionExecuted event. A class handler then
 * closes the submenu of the item that raised it. Further dependency properties carry a menu
 * height, a title and the alternate button's content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ice.Controls
{
    public class SuperMenuItem : MenuItem
    {
        /// <summary>
        /// The event bubbles from the item that ran its alternate action, so ancestors and the
        /// class handler registered below can react to it.
        /// </summary>
        public static readonly RoutedEvent AlternateActionExecutedEvent =
            EventManager.RegisterRoutedEvent("AlternateActionExecuted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SuperMenuItem));

        /// <summary>
        /// Only the alternate button's click handler sets this per-instance flag, and the next
        /// OnClick clears it; it is how the two kinds of click are told apart.
        /// </summary>
        private bool alternateActionButtonWasClicked;

        static SuperMenuItem()
        {
            EventManager.RegisterClassHandler(typeof(SuperMenuItem), AlternateActionExecutedEvent, new RoutedEventHandler(OnAlternateActionExecuted));
        }

        // Closes the submenu of the menu item that executed its alternate action.
        private static void OnAlternateActionExecuted(object sender, RoutedEventArgs e)
        {
            // The handler reads e.Source rather than sender. It also runs on every SuperMenuItem
            // the event bubbles through, but it always closes the item that raised the event.
            var hdrMenu = e.Source as SuperMenuItem;
            if (hdrMenu != null)
                hdrMenu.IsSubmenuOpen = false;
        }

        /// <summary>
        /// NaN is the default, the same value WPF uses for an unset Height or Width.
        /// </summary>
        public static readonly DependencyProperty MenuHeightProperty = DependencyProperty.Register(
            "MenuHeight", typeof(double), typeof(SuperMenuItem),
            new PropertyMetadata(double.NaN));

        /// <summary>
        /// The default is an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty MenuTitleProperty = DependencyProperty.Register(
            "MenuTitle", typeof(string), typeof(SuperMenuItem),
            new PropertyMetadata(""));

        public static readonly DependencyProperty AlternateActionContentProperty = DependencyProperty.Register(
            "AlternateActionContent", typeof(object), typeof(SuperMenuItem),
            new PropertyMetadata(null));

        public static readonly DependencyProperty AlternateActionCommandProperty = DependencyProperty.Register(
            "AlternateActionCommand", typeof(ICommand), typeof(SuperMenuItem),
            new PropertyMetadata(null));

        public static readonly DependencyProperty AlternateActionCommandParameterProperty = DependencyProperty.Register(
            "AlternateActionCommandParameter", typeof(object), typeof(SuperMenuItem),
            new PropertyMetadata(null));


        public double MenuHeight
        {
            get
            {
                return (double)GetValue(MenuHeightProperty);
            }
            set
            {
                SetValue(MenuHeightProperty, value);
            }
        }
        public string MenuTitle
        {
            get
            {
                return (string)GetValue(MenuTitleProperty);
            }
            set
            {
                SetValue(MenuTitleProperty, value);
            }
        }

        public object AlternateActionContent
        {
            get
            {
                return GetValue(AlternateActionContentProperty);
            }
            set
            {
                SetValue(AlternateActionContentProperty, value);
            }
        }
        public ICommand AlternateActionCommand
        {
            get
            {
                return (ICommand)GetValue(AlternateActionCommandProperty);
            }
            set
            {
                SetValue(AlternateActionCommandProperty, value);
            }
        }

        public object AlternateActionCommandParameter
        {
            get
            {
                return GetValue(AlternateActionCommandParameterProperty);
            }
            set
            {
                SetValue(AlternateActionCommandParameterProperty, value);
            }
        }

        /// <summary>
        /// Generated child containers are SuperMenuItems too, so nested items get the same
        /// alternate-action behaviour.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SuperMenuItem();
        }

        // Runs the alternate action command instead of the normal click when the alternate action button was clicked
        protected override void OnClick()
        {
            // An ordinary click, with the flag clear, takes the normal MenuItem path.
            if (!this.alternateActionButtonWasClicked)
            {
                base.OnClick();
                return;
            }

            // The flag is cleared before the command runs, so it is already reset if the command
            // throws, and a later ordinary click still takes the normal path.
            this.alternateActionButtonWasClicked = false;

            var command = AlternateActionCommand;
            var commandParameter = AlternateActionCommandParameter;
            // base.OnClick is not called here, so neither Click nor the normal Command fires. A
            // null or non-executable alternate command is skipped, but the event below is still
            // raised.
            if (command != null && command.CanExecute(commandParameter))
                command.Execute(commandParameter);

            // Execute event handler which allows user to establish how to handle the alternate action being clicked
            this.RaiseEvent(new RoutedEventArgs(AlternateActionExecutedEvent, this));
        }

        public override void OnApplyTemplate()
        {
            // The base call comes first so that the template parts exist before GetTemplateChild
            // looks for them.
            base.OnApplyTemplate();

            // Bind to the alternate action button
            var btn = GetTemplateChild("alternateActionButton") as Button;
            // Without a part named alternateActionButton, the flag is never set and every click
            // stays ordinary.
            if (btn != null)
                btn.Click += new RoutedEventHandler(alternateActionButton_Click);
        }

        // Keeps track of whether or not the alternate action button was clicked and then routes the click event to the parent menu item
        private void alternateActionButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag must be set before the event is raised, because the OnClick that follows
            // reads it.
            this.alternateActionButtonWasClicked = true;
            // The synthetic event uses the primary mouse, a zero timestamp and the left button.
            this.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = Mouse.MouseUpEvent });
        }
    }
}
