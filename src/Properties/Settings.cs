using System.Configuration;

namespace DallaRel.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Every value is set again before it is saved: Mono's settings provider writes a value that still stands at its
        /// default, and was never set, as empty, so the options saved alone would wipe the batch choices.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }
    }
}
