using System.Configuration;

namespace SkyScanner.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
            // Mono writes a setting that still holds its default value as an empty value, which
            // cannot be read back: before each save, every setting is read and marked as set.
            SettingsSaving += (sender, e) =>
            {
                foreach (SettingsProperty property in Properties)
                {
                    object value = this[property.Name];
                    PropertyValues[property.Name].PropertyValue = value;
                }
            };
        }
    }
}
