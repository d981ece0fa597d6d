/*
 * Code-behind for a ReactiveUI WPF view that edits the plugin's closing rules. While the view is
 * active, it two-way binds pairs of radio buttons and two time text boxes to view-model
 * properties, and ties the save and close commands to their buttons. The constructor also applies
 * a theme from a service found through the Splat locator. The view model must be assigned before
 * the Loaded event, because the Loaded handler copies its ViewManager into both time inputs and
 * then starts the load command.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using Plugin.App.Wpf.ViewModels;
using ReactiveUI;
using Splat;

namespace Plugin.App.Wpf.Views
{
    public partial class ConfiguratorView :IViewFor<ConfiguratorViewModel>
    {
        /// <summary>
        /// Making ViewModel a dependency property lets ReactiveUI's bindings notice when it is
        /// assigned after construction, as FrontPlugin does in an object initializer.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register(nameof(ViewModel), typeof(ConfiguratorViewModel), typeof(ConfiguratorView));

        public ConfiguratorView()
        {
            InitializeComponent();
            // This block runs on each activation, and every binding is added to the disposable so
            // it is removed on deactivation and not duplicated on a later activation.
            this.WhenActivated(disposable =>
            {
                // Bind is two-way: checking a radio writes the view-model property, and a
                // view-model change updates IsChecked.
                this.Bind(ViewModel, x => x.DeliverySessionIsClosingOnWayStatus, x => x.DeliverySessionClosingOnWayStatusRadio.IsChecked)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.DeliverySessionIsClosingDeliveredStatus, x => x.DeliverySessionClosingDeliveredStatusRadio.IsChecked)
                    .DisposeWith(disposable);

                // The input's Text is bound to a string property, so whatever the user types
                // reaches the view model unparsed.
                this.Bind(ViewModel, x => x.DeliveryTimeCloseTimeString, x => x.DeliveryTimeCloseTimeInput.Text)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.DeliveryTimeIsClosingOnWayStatus, x => x.DeliveryTimeClosingOnWayStatusRadio.IsChecked)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.DeliveryTimeIsClosingDeliveredStatus, x => x.DeliveryTimeClosingDeliveredStatusRadio.IsChecked)
                    .DisposeWith(disposable);

                this.Bind(ViewModel, x => x.DeliveryStatusIsClosingOnWayStatus, x => x.DeliveryStatusClosingOnWayStatusRadio.IsChecked)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.DeliveryStatusIsClosingDeliveredStatus, x => x.DeliveryStatusClosingDeliveredStatusRadio.IsChecked)
                    .DisposeWith(disposable);

                this.Bind(ViewModel, x => x.SelfDeliverySessionIsClosingCookingStatus, x => x.SelfDeliverySessionClosingCookingStatusRadio.IsChecked)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.SelfDeliverySessionIsClosingCookedStatus, x => x.SelfDeliverySessionClosingCookedStatusRadio.IsChecked)
                    .DisposeWith(disposable);

                this.Bind(ViewModel, x => x.SelfDeliveryTimeCloseTimeString, x => x.SelfDeliveryTimeCloseTimeInput.Text)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.SelfDeliveryTimeIsClosingCookingStatus, x => x.SelfDeliveryTimeClosingCookingStatusRadio.IsChecked)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.SelfDeliveryTimeIsClosingCookedStatus, x => x.SelfDeliveryTimeClosingCookedStatusRadio.IsChecked)
                    .DisposeWith(disposable);

                this.Bind(ViewModel, x => x.SelfDeliveryStatusIsClosingCookingStatus, x => x.SelfDeliveryStatusClosingCookingStatusRadio.IsChecked)
                    .DisposeWith(disposable);
                this.Bind(ViewModel, x => x.SelfDeliveryStatusIsClosingCookedStatus, x => x.SelfDeliveryStatusClosingCookedStatusRadio.IsChecked)
                    .DisposeWith(disposable);

                // BindCommand runs the command on click and enables the button only while the
                // command can execute.
                this.BindCommand(ViewModel, x => x.SaveConfigCommand, x => x.ContinueButton).DisposeWith(disposable);
                this.BindCommand(ViewModel, x => x.CloseCommand, x => x.CloseButton).DisposeWith(disposable);
            });

            // Both the locator and the service are null-checked, so if ResourceService is not
            // registered no theme is applied and the default resources stay.
            var resourceService = Locator.Current?.GetService<Sdk.V8.Wpf.Services.ResourceService>();
            resourceService?.SetTheme(Resources);
        }

        public ConfiguratorViewModel ViewModel
        {
            get => (ConfiguratorViewModel) GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// ReactiveUI uses this non-generic member, and the cast in the setter throws
        /// InvalidCastException for any object that is not a ConfiguratorViewModel.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ConfiguratorViewModel) value;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // ViewModel.ViewManager is set by FrontPlugin before the view is created; a null
            // ViewModel here would throw.
            DeliveryTimeCloseTimeInput.ViewManager = ViewModel.ViewManager;
            SelfDeliveryTimeCloseTimeInput.ViewManager = ViewModel.ViewManager;
        
            // RunAsync starts the load without awaiting it, so the handler returns at once and
            // CancellationToken.None means loading cannot be cancelled.
            ViewModel.LoadConfigCommand.Execute().RunAsync(CancellationToken.None);
        }
    }
}
