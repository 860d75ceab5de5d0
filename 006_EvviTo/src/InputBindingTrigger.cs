namespace EvviTo
{
	using System;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Interactivity;
    using System.Windows.Controls;

    /// <summary>
    /// Trigger for input binding.
    /// </summary>
    public class InputBindingTrigger : TriggerBase<FrameworkElement>, ICommand
    {
        /// <summary>
        /// The input binding dependency property.
        /// </summary>
        public static readonly DependencyProperty InputBindingProperty =
            DependencyProperty.Register("InputBinding", typeof(InputBinding), typeof(InputBindingTrigger), new UIPropertyMetadata(null));
        
        /// <summary>
        /// Gets or sets input binding.
        /// </summary>
        public InputBinding InputBinding
        {
            get { return (InputBinding)this.GetValue(InputBindingProperty); }
            set { this.SetValue(InputBindingProperty, value); }
        }
       
        /// <summary>
        /// Implementing ICommand 
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// True value always.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // Because this is always true and CanExecuteChanged is never raised, the bound gesture
            // always fires.
            return true;
        }

        /// <summary>
        /// Implementing ICommand.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public void Execute(object parameter)
        {
            // The gesture parameter is passed straight to the trigger's actions.
            this.InvokeActions(parameter);
        }

        /// <summary>
        /// When behavior is attached any input bindings that are defined as child of the behavior are registered
        /// on the associated object.
        /// </summary>
        protected override void OnAttached()
        {
            if (this.InputBinding != null)
            {
                // The trigger makes itself the binding's command, so pressing the gesture invokes
                // the attached actions.
                this.InputBinding.Command = this;

                // A non-focusable element never receives keyboard input, so its binding is placed
                // on the enclosing UserControl instead. That UserControl is found at Loaded time,
                // because the parent chain is not complete earlier.
                if(AssociatedObject.Focusable)
                {
                    AssociatedObject.InputBindings.Add(InputBinding);
                }
                else
                {
                    UserControl usercontrol = null;
                    AssociatedObject.Loaded += new RoutedEventHandler((a, b) => {
                        usercontrol = GetParentUserControl(AssociatedObject);
                        // The Contains check stops a repeated Loaded event from adding the same
                        // binding twice.
                        if (usercontrol != null && usercontrol.InputBindings.Contains(InputBinding) == false)
                            usercontrol.InputBindings.Add(InputBinding);
                    });
                    AssociatedObject.Unloaded += new RoutedEventHandler((a, b) =>
                    {
                        // This uses the UserControl captured on Loaded. If Unloaded runs before
                        // any Loaded, usercontrol is still null.
                        if (usercontrol != null)
                            usercontrol.InputBindings.Remove(InputBinding);

                    });
                }

            }

            base.OnAttached();
        }

        /// <summary>
        /// Walks up the logical Parent chain until it finds a UserControl. If it reaches an element
        /// with no FrameworkElement parent, it returns null.
        /// </summary>
        UserControl GetParentUserControl(FrameworkElement frameworkElement)
        {
            if (frameworkElement == null)
            {
                return null;
            }

            if(frameworkElement is UserControl ==true)
            {
                return frameworkElement as UserControl;
            }

            FrameworkElement FrameworkElement = frameworkElement.Parent as FrameworkElement;
            return GetParentUserControl(FrameworkElement);


        }


        /// <summary>
        /// Implementing ICommand 
        /// </summary>
        public event EventHandler CanExecuteChanged = (sender, e) => { };

    }
}
