using System.Windows.Controls;
using Insurer.Analytics.DataProvider.DataProvider;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Infragistics.Controls.Grids.Examples
{
	/// <summary>
	/// A pivot data selector over the analytics data source, which reads the schema manager service
	/// of the client's configuration.
	/// </summary>
	public partial class PivotDataSelectorExample : UserControl
	{
		public PivotDataSelectorExample()
		{
			InitializeComponent();
			dataSelector.DataSource = new AnalyticsDataSource(new AnalyticsDataProvider(new AnalyticsConnection(new AnalyticsConnectionSettings(new SchemaManagerServiceClient()))));
		}
	}
}
