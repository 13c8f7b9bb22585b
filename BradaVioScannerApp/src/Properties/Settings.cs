using System.Configuration;

namespace BradaVio.ScannerApp.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Saves every setting. Each value is set again first, because Mono writes a setting that
        /// was not changed as an empty value.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }
    }
}
