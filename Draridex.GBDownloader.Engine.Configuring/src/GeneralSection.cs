/*
 * Stores general settings: which temporary storage provider to use with an optional string
 * parameter, and whether autosave is on with its folder and delay. Values live in private fields
 * with constructor defaults, are read and written through Get/Set methods, and are persisted as
 * XML by the explicit Load and Save. Save writes an Autosave element with an enabled attribute,
 * adding Folder and Delay children only when enabled, then a TemporaryStorageProviderKey element
 * with an id attribute and an optional parameter attribute. Load reads the same shape and keeps
 * the current values for any element that is absent.
 */
using Draridex.Commons.Configuration;
using System;
using System.Xml.Linq;

namespace Draridex.GBDownloader.Engine.Configuring
{
    public sealed class GeneralSection : IConfigurationSection
    {
        public const string SectionCode = "GENERAL";
        
        private const string TemporaryStorageProviderKey = "TemporaryStorageProviderKey";
        private const string AutosaveKey = "Autosave";
        private const string AutosaveEnabledKey = "enabled";
        private const string AutosaveDelayKey = "Delay";
        private const string AutosaveFolderKey = "Folder";
        
        private Guid temporaryStorageProvider;
        /// <summary>
        /// Not set by the constructor, so it stays null until SetTemporaryStorageParameter or Load
        /// assigns it.
        /// </summary>
        private string temporaryStorageParameter;
        private bool autosaveEnabled;
        private string autosaveFolder;
        /// <summary>
        /// Held as whole seconds; the constructor default of 600 is ten minutes.
        /// </summary>
        private int autosaveDelayInSeconds;

        public GeneralSection()
        {
            temporaryStorageProvider = new Guid("{05371115-F43F-4fe6-9FC0-C00D0749FAF9}");
            autosaveEnabled = false;
            autosaveFolder = string.Empty;
            autosaveDelayInSeconds = 600;
        }

        public Guid GetTemporaryStorageProvider()
        {
            return temporaryStorageProvider;
        }
        
        public string GetTemporaryStorageParameter()
        {
            return temporaryStorageParameter;
        }
        
        public bool IsAutosaveEnaled()
        {
            return autosaveEnabled;
        }
        
        public string GetAutosaveFolder()
        {
            return autosaveFolder;
        }
        
        public TimeSpan GetAutosaveDelay()
        {
            return TimeSpan.FromSeconds(autosaveDelayInSeconds);
        }

        public void SetTemporaryStorageProvider(Guid provider)
        {
            this.temporaryStorageProvider = provider;
        }

        public void SetTemporaryStorageParameter(string parameter)
        {
            this.temporaryStorageParameter = parameter;
        }

        public void EnableAutosave(bool enabled)
        {
            autosaveEnabled = enabled;
        }

        public void SetAutosaveFolder(string folder)
        {
            // Null is stored as an empty string, so GetAutosaveFolder does not return null after
            // this call.
            autosaveFolder = folder ?? string.Empty;
        }

        public void SetAutosaveDelay(TimeSpan delay)
        {
            // Rounds to the nearest whole second with Math.Round's default to-even rule: 90.4 s
            // becomes 90 and 2.5 s becomes 2. Convert.ToInt32 throws OverflowException for spans
            // beyond the int range.
            autosaveDelayInSeconds = Convert.ToInt32(Math.Round(delay.TotalSeconds));
        }

        string IConfigurationSection.Code
        {
            get { return SectionCode; }
        }

        IConfigurationSection[] IConfigurationSection.GetSubsections()
        {
            return new IConfigurationSection[0];
        }

        bool IConfigurationSection.HasSubsections()
        {
            return false;
        }

        void IConfigurationSection.Load(XElement data)
        {   
            var autosaveSection = data.Element(AutosaveKey);
            if (autosaveSection != null)
            {
                this.autosaveEnabled = Convert.ToBoolean(autosaveSection.Attribute(AutosaveEnabledKey).Value);
                // Folder and Delay are read only when enabled, matching Save, which writes them
                // only then; when disabled, the previous folder and delay are kept. When enabled,
                // both child elements must exist or .Value on null throws.
                if (this.autosaveEnabled)
                {
                    this.autosaveFolder = autosaveSection.Element(AutosaveFolderKey).Value;
                    this.autosaveDelayInSeconds = Convert.ToInt32(autosaveSection.Element(AutosaveDelayKey).Value);
                }
            }

            var tempStorageSection = data.Element(TemporaryStorageProviderKey);
            if (tempStorageSection != null)
            {
                var id = tempStorageSection.Attribute("id").Value;
                var param = tempStorageSection.Attribute("parameter");
                temporaryStorageProvider = new Guid(id);
                // A missing parameter attribute becomes an empty string, which Save then leaves
                // out.
                temporaryStorageParameter = param != null ? param.Value : string.Empty;
            }
        }

        void IConfigurationSection.Save(XElement data)
        {   
            var autosaveSection = new XElement(AutosaveKey, new XAttribute(AutosaveEnabledKey, autosaveEnabled));
            if (autosaveEnabled)
            {
                autosaveSection.Add(new XElement(AutosaveFolderKey, autosaveFolder));
                autosaveSection.Add(new XElement(AutosaveDelayKey, autosaveDelayInSeconds)); 
            }
            data.Add(autosaveSection);

            var tempStorageSection = new XElement(TemporaryStorageProviderKey, new XAttribute("id", temporaryStorageProvider));
            if (!String.IsNullOrEmpty(temporaryStorageParameter))
            {
                tempStorageSection.Add(new XAttribute("parameter", temporaryStorageParameter));
            }
            data.Add(tempStorageSection);
        }
    }
}
