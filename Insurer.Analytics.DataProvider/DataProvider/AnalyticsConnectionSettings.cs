/*
 * Registers this provider's own classes with the Infragistics OLAP composition container and
 * carries the async schema manager service that callers reach through the settings object. The
 * static constructor adds each part, in some cases with an array of types, and then registers the
 * whole composition under this settings type. The four types given for FilterViewModelBase match
 * the arguments it is constructed with in AnalyticsDataSource: provider, cube, hierarchy and the
 * ParentInFront flag.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.DataProvider
{
	public class AnalyticsConnectionSettings : IConnectionSettings
	{
		private readonly IAsyncSchemaManagerService _schemaManagerService;

		/// <summary>
		/// Runs once, before the type is first used, so the registration happens before any
		/// settings instance exists.
		/// </summary>
		static AnalyticsConnectionSettings()
		{
			OlapComposition olapComposition = new OlapComposition();

			olapComposition.AddOlapPart<FilterViewModelBase>( new[]
			                                                  {
			                                                  	typeof (IDataProvider),
			                                                  	typeof (ICube),
			                                                  	typeof (IHierarchy),
			                                                  	typeof (bool)
			                                                  } );
			olapComposition.AddOlapPart<AnalyticsDataProvider>( new[]
			                                                    {
			                                                    	typeof (IOlapConnection)
			                                                    } );
			olapComposition.AddOlapPart<AnalyticsConnection>( new[]
			                                                  {
			                                                  	typeof (IConnectionSettings)
			                                                  } );
			olapComposition.AddOlapPart<AnalyticsConnectionSettings>();
			olapComposition.AddOlapPart<Insurer.Analytics.DataProvider.Model.Cube>();
			olapComposition.AddOlapPart<Insurer.Analytics.DataProvider.Model.Hierarchy>();
			// The composition is keyed by this settings type, and every part must be added before
			// this call.
			OlapContainer<IFilterViewModel>.Instance.Register( typeof (AnalyticsConnectionSettings), olapComposition );
		}

		public AnalyticsConnectionSettings( IAsyncSchemaManagerService schemaManagerService )
		{
			_schemaManagerService = schemaManagerService;
		}

		public IAsyncSchemaManagerService SchemaManagerService
		{
			get
			{
				return _schemaManagerService;
			}
		}
	}
}
