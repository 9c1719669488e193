namespace TalnoTec_PostalMate_Extractor.Utilities
{
    /// <summary>
    /// The program's single configuration object.
    /// </summary>
    public class Config
    {
        private static Config _instance;

        private Config()
        {
        }

        public static Config GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Config();
            }

            return _instance;
        }
    }
}
