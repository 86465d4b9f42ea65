/*
 * Bundles a list of configured periods, the selected one and an optional message. The
 * parameterless constructor leaves the list and the selection null.
 */
namespace wPostGet_All
{
    public class ConfigPeriod_Model
    {
        public string? Message { get; set; }
        public List<ConfigPeriod_Json> List_ConfigPeriod { get; set; }
        public ConfigPeriod_Json ConfigPeriod_Selected { get; set; }


        public ConfigPeriod_Model() { }

        public ConfigPeriod_Model(string? message, List<ConfigPeriod_Json> list_ConfigPeriod, ConfigPeriod_Json configPeriod_Selected)
        {
            Message = message;
            List_ConfigPeriod = list_ConfigPeriod;
            ConfigPeriod_Selected = configPeriod_Selected;
        }
    }
}
