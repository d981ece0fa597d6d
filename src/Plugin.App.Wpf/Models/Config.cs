/*
 * Holds the configurator's settings as a plain property bag, which ConfiguratorViewModel reads and
 * writes and XmlSerializer turns into and out of the XML file: twelve flags and two time strings.
 * Until a file is loaded, the flags are false and the strings are null.
 */
namespace Plugin.App.Wpf.Models
{
    public class Config
    {
        public bool DeliverySessionIsClosingOnWayStatus { get; set; }

        public bool DeliverySessionIsClosingDeliveredStatus { get; set; }

        public bool DeliveryTimeIsClosingOnWayStatus { get; set; }

        public bool DeliveryTimeIsClosingDeliveredStatus { get; set; }

        public bool DeliveryStatusIsClosingOnWayStatus { get; set; }

        public bool DeliveryStatusIsClosingDeliveredStatus { get; set; }

        public bool SelfDeliverySessionIsClosingCookingStatus { get; set; }

        public bool SelfDeliverySessionIsClosingCookedStatus { get; set; }

        public bool SelfDeliveryTimeIsClosingCookingStatus { get; set; }

        public bool SelfDeliveryTimeIsClosingCookedStatus { get; set; }

        public bool SelfDeliveryStatusIsClosingCookingStatus { get; set; }

        public bool SelfDeliveryStatusIsClosingCookedStatus { get; set; }

        /// <summary>
        /// The close times are kept as free text; nothing here checks their format, so "23:30" or
        /// any other string is stored as given.
        /// </summary>
        public string DeliveryTimeCloseTimeString { get; set; }

        public string SelfDeliveryTimeCloseTimeString { get; set; }
    }
}
