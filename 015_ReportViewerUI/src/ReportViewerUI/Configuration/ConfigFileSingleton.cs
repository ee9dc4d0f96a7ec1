/*
 * Builds the configuration service lazily the first time Config is read. It locates the XML file
 * and its schema through the directories service, loads and validates them with ConfigFile, and
 * wraps the result in ConfigService together with the localization service. Later reads return the
 * cached instance. If building throws, nothing is cached, so the next read tries again from the
 * start.
 */
using ReportViewerUI.Services;
using ReportViewerUI.Services.Interfaces;
using System.IO;

namespace ReportViewerUI.Configuration
{
    public class ConfigFileSingleton : IConfigFileSingleton
    {
        #region Properties
        private IDirectoriesService m_directories;
        private readonly ILocalizationService m_localizationService = null;

        private IConfigService m_configService;

        public IConfigService Config {
            get
            {
                // A null field means the service has not been built yet, or an earlier build
                // attempt threw.
                if (m_configService == null)
                {
                    m_configService = InitializeConfigService();
                }
                return m_configService;
            }
        }
        #endregion

        #region Constructor
        public ConfigFileSingleton(IDirectoriesService directories, ILocalizationService localizationService)
        {
            m_directories = directories;
            m_localizationService = localizationService;
        }
        #endregion

        #region Methods
        private IConfigService InitializeConfigService()
        {
            // Both files are located before any parsing starts, so a missing schema fails just as
            // early as a missing configuration file.
            var configStream = GetStreamOfFile("ReportViewerConfig.xml");
            var schemaStream = GetStreamOfFile("ReportViewerConfig.xsd");
            var configFile = new ConfigFile(configStream, schemaStream);
            configFile.Load();
            return new ConfigService(configFile, m_localizationService);
        }

        private Stream GetStreamOfFile(string fileName)
        {
            var xmlPath = m_directories.FindFileInConfigurationProjectOrUser(fileName);
            // A null result means the file was not found in any place the directories service
            // searches; the localized message is paired with the bare file name.
            if (xmlPath == null)
            {
                throw new FileNotFoundException(m_localizationService.GetString("ERROR_CONFIG_FILE_NOT_FOUND"), fileName);
            }
            // The stream is opened read-only and passed to ConfigFile, which reads it to the end
            // in its constructor.
            return new FileStream(xmlPath, FileMode.Open, FileAccess.Read);
        }


        #endregion
    }
}
