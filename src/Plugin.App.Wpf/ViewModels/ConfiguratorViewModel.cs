/*
 * Lets a WPF screen edit the plugin's settings and keep them in an XML file beside the plugin
 * assembly. Each bindable property reads and writes straight through to one Config instance and
 * raises a change notice, so edits live only in memory until SaveConfigCommand writes the whole
 * object. LoadConfigCommand swaps in a fresh Config from the file and then announces every
 * property, so bound controls refresh. The file name comes from IGeneralConstantsService, so the
 * constructor needs that service before anything else can run.
 */
using System.IO;
using System.Reactive;
using System.Xml.Serialization;
using Plugin.App.Wpf.Models;
using Plugin.Sdk.V8.Interfaces;
using ReactiveUI;
using Resto.Front.Api.UI;

namespace Plugin.App.Wpf.ViewModels
{
    public class ConfiguratorViewModel : ReactiveObject
    {
        /// <summary>
        /// One serializer for the Config type, built once per view model and shared by load and
        /// save.
        /// </summary>
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(Config));
        private readonly string _configPath;
        /// <summary>
        /// Starts as an empty Config, so before any load every flag reads false and both time
        /// strings read null; LoadConfig replaces this reference rather than copying into it.
        /// </summary>
        private Config _config = new Config();

        public ConfiguratorViewModel(IGeneralConstantsService generalConstantsService)
        {
            // With PluginName "Plugin" and the assembly in folder D, this gives
            // D\Plugin.config.xml; the path is fixed here, so load and save always use the same
            // file.
            _configPath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), generalConstantsService.PluginName + ".config.xml");
            LoadConfigCommand = ReactiveCommand.Create(LoadConfig);
            SaveConfigCommand = ReactiveCommand.Create(SaveConfig);
            // CloseCommand runs an empty action and changes no state; it only gives the view
            // something to bind to or observe.
            CloseCommand = ReactiveCommand.Create(() => { });
        }

        public IViewManager ViewManager { get; set; }

        public ReactiveCommand<Unit, Unit> LoadConfigCommand { get; }

        public ReactiveCommand<Unit, Unit> SaveConfigCommand { get; }

        public ReactiveCommand<Unit, Unit> CloseCommand { get; }

        /// <summary>
        /// Every property below follows one pattern: the getter reads the matching Config property,
        /// and the setter writes it and then raises PropertyChanged under its own name; nothing
        /// reaches the file until a save.
        /// </summary>
        public bool DeliverySessionIsClosingOnWayStatus
        {
            get => _config.DeliverySessionIsClosingOnWayStatus;
            set { _config.DeliverySessionIsClosingOnWayStatus = value; this.RaisePropertyChanged(); }
        }

        public bool DeliverySessionIsClosingDeliveredStatus
        {
            get => _config.DeliverySessionIsClosingDeliveredStatus;
            set { _config.DeliverySessionIsClosingDeliveredStatus = value; this.RaisePropertyChanged(); }
        }

        public bool DeliveryTimeIsClosingOnWayStatus
        {
            get => _config.DeliveryTimeIsClosingOnWayStatus;
            set { _config.DeliveryTimeIsClosingOnWayStatus = value; this.RaisePropertyChanged(); }
        }

        public bool DeliveryTimeIsClosingDeliveredStatus
        {
            get => _config.DeliveryTimeIsClosingDeliveredStatus;
            set { _config.DeliveryTimeIsClosingDeliveredStatus = value; this.RaisePropertyChanged(); }
        }

        public bool DeliveryStatusIsClosingOnWayStatus
        {
            get => _config.DeliveryStatusIsClosingOnWayStatus;
            set { _config.DeliveryStatusIsClosingOnWayStatus = value; this.RaisePropertyChanged(); }
        }

        public bool DeliveryStatusIsClosingDeliveredStatus
        {
            get => _config.DeliveryStatusIsClosingDeliveredStatus;
            set { _config.DeliveryStatusIsClosingDeliveredStatus = value; this.RaisePropertyChanged(); }
        }

        public bool SelfDeliverySessionIsClosingCookingStatus
        {
            get => _config.SelfDeliverySessionIsClosingCookingStatus;
            set { _config.SelfDeliverySessionIsClosingCookingStatus = value; this.RaisePropertyChanged(); }
        }

        public bool SelfDeliverySessionIsClosingCookedStatus
        {
            get => _config.SelfDeliverySessionIsClosingCookedStatus;
            set { _config.SelfDeliverySessionIsClosingCookedStatus = value; this.RaisePropertyChanged(); }
        }

        public bool SelfDeliveryTimeIsClosingCookingStatus
        {
            get => _config.SelfDeliveryTimeIsClosingCookingStatus;
            set { _config.SelfDeliveryTimeIsClosingCookingStatus = value; this.RaisePropertyChanged(); }
        }

        public bool SelfDeliveryTimeIsClosingCookedStatus
        {
            get => _config.SelfDeliveryTimeIsClosingCookedStatus;
            set { _config.SelfDeliveryTimeIsClosingCookedStatus = value; this.RaisePropertyChanged(); }
        }

        public bool SelfDeliveryStatusIsClosingCookingStatus
        {
            get => _config.SelfDeliveryStatusIsClosingCookingStatus;
            set { _config.SelfDeliveryStatusIsClosingCookingStatus = value; this.RaisePropertyChanged(); }
        }

        public bool SelfDeliveryStatusIsClosingCookedStatus
        {
            get => _config.SelfDeliveryStatusIsClosingCookedStatus;
            set { _config.SelfDeliveryStatusIsClosingCookedStatus = value; this.RaisePropertyChanged(); }
        }

        public string DeliveryTimeCloseTimeString
        {
            get => _config.DeliveryTimeCloseTimeString;
            set { _config.DeliveryTimeCloseTimeString = value; this.RaisePropertyChanged(); }
        }

        public string SelfDeliveryTimeCloseTimeString
        {
            get => _config.SelfDeliveryTimeCloseTimeString;
            set { _config.SelfDeliveryTimeCloseTimeString = value; this.RaisePropertyChanged(); }
        }

        private void LoadConfig()
        {
            // A missing file leaves the current _config untouched, so a new view model keeps its
            // defaults.
            if (!File.Exists(_configPath))
                return;

            // The stream is closed before any notification goes out; a malformed file throws from
            // Deserialize, and _config keeps its old value.
            using (var stream = File.OpenRead(_configPath))
                _config = (Config) _serializer.Deserialize(stream);
            // Raising by Config's property names only works because each view-model property
            // carries the same name as its Config property; a view-model property with a different
            // name would not refresh after a load.
            foreach (var property in typeof(Config).GetProperties())
                this.RaisePropertyChanged(property.Name);
        }

        private void SaveConfig()
        {
            // File.Create creates or truncates the file, so each save writes the entire current
            // Config, not only the changed values.
            using (var stream = File.Create(_configPath))
                _serializer.Serialize(stream, _config);
        }
    }
}
