/*
 * Implements the Infragistics IOlapConnection by keeping the settings passed in at construction
 * and returning that same object from ConnectionSettings.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;

namespace Insurer.Analytics.DataProvider.DataProvider
{
    public class AnalyticsConnection : IOlapConnection
    {
        /// <summary>
        /// Set once in the constructor and never replaced; a null argument is stored as given.
        /// </summary>
        private readonly IConnectionSettings _settings;
        public AnalyticsConnection(IConnectionSettings settings)
        {
            _settings = settings;
        }


        public IConnectionSettings ConnectionSettings
        {
            get
            {
                return _settings;
            }
        }
    }
}
