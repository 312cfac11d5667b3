/*
 * Exercises the generated schema manager client against the in-process schema manager, where the
 * fixture has registered Server. Each test uses the event-based async pattern through Completed:
 * it subscribes to an operation's completion event, starts the Async call, blocks until the event
 * args arrive, and then checks Result, UserState or Error. Cube fetches the schema for Server. The
 * member tests pass that cube back to the service together with unique names.
 */
using System.Linq;
using System.ServiceModel;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using Xunit;
using static Insurer.Analytics.Tests.StandInServices;

namespace Insurer.Analytics.Tests
{
    public class SchemaManagerServiceClientTests : IClassFixture<StandInServices>
    {
        private readonly SchemaManagerServiceClient _client;

        public SchemaManagerServiceClientTests(StandInServices services)
        {
            // The fixture applies FormatterLock to the client's endpoint, so calls on it may
            // overlap.
            _client = services.SchemaManagerClient();
        }

        private CubeDto Cube()
        {
            // Single throws unless the schema holds exactly one cube.
            return Completed<GetSchemaCompletedEventArgs>(h => _client.GetSchemaCompleted += h, () => _client.GetSchemaAsync(Server)).Result.Single();
        }

        [Fact]
        public void RegisteredServerIsListed()
        {
            // The registration stays in the shared schema manager for later tests, so the listing
            // check uses Contains rather than comparing the whole list.
            var registered = Completed<RegisterServerCompletedEventArgs>(h => _client.RegisterServerCompleted += h,
                () => _client.RegisterServerAsync(new ServerRegistrationDto { Name = "Second", Description = "Another server" }));
            Assert.Equal("Second", registered.Result.Name);

            var listed = Completed<GetRegisteredServersCompletedEventArgs>(h => _client.GetRegisteredServersCompleted += h, () => _client.GetRegisteredServersAsync());
            Assert.Contains(listed.Result, server => server.Name == "Second" && server.Description == "Another server");
        }

        [Fact]
        public void SchemaHoldsTheCubesDimensionsAndMeasures()
        {
            CubeDto cube = Cube();

            Assert.Equal("Insurance", cube.Name);
            Assert.Equal(new[] { "Date", "Product", "Region" }, cube.Dimensions.Select(d => d.Name));
            Assert.Equal("Time", cube.Dimensions[0].DimensionType);
            // The levels of the first hierarchy of the Date dimension are numbered from 0.
            Assert.Equal(new[] { 0, 1, 2 }, cube.Dimensions[0].Hierarchies[0].Levels.Select(l => l.LevelNumber));
            Assert.Equal(new[] { "[Measures].[Premium]", "[Measures].[Policy Count]", "[Measures].[Claims Paid]" }, cube.Measures.Select(m => m.UniqueName));
        }

        [Fact]
        public void MembersOfALevelChildrenOfAMemberAndFilterMembersComeBack()
        {
            CubeDto cube = Cube();

            // At the Year level the service returns 2011 and 2012, each reporting two children.
            var years = Completed<LoadLevelMembersCompletedEventArgs>(h => _client.LoadLevelMembersCompleted += h,
                () => _client.LoadLevelMembersAsync(Server, cube, "[Date].[Calendar].[Year]")).Result;
            Assert.Equal(new[] { "[Date].[Calendar].&[2011]", "[Date].[Calendar].&[2012]" }, years.Select(m => m.UniqueName));
            Assert.All(years, m => Assert.Equal(2, m.ChildCount));

            // The children of 2012 are its two quarters, and each points back to 2012 through
            // ParentUniqueName.
            var quarters = Completed<LoadMemberMembersCompletedEventArgs>(h => _client.LoadMemberMembersCompleted += h,
                () => _client.LoadMemberMembersAsync(Server, cube, "[Date].[Calendar].&[2012]")).Result;
            Assert.Equal(new[] { "[Date].[Calendar].&[2012-Q1]", "[Date].[Calendar].&[2012-Q2]" }, quarters.Select(m => m.UniqueName));
            Assert.All(quarters, m => Assert.Equal("[Date].[Calendar].&[2012]", m.ParentUniqueName));

            // Asks for the members two levels below All. Two years with two children each gives 2
            // × 2 = 4 members, all at depth 2.
            var filter = Completed<LoadFilterMemberMembersCompletedEventArgs>(h => _client.LoadFilterMemberMembersCompleted += h,
                () => _client.LoadFilterMemberMembersAsync(Server, cube, "[Date].[Calendar].[All]", 2)).Result;
            Assert.Equal(4, filter.Count);
            Assert.All(filter, m => Assert.Equal(2, m.LevelDepth));
        }

        [Fact]
        public void StatementGivesAxesOfItsMembersAndCellsOfTheirSums()
        {
            // The statement defines Set0_1 as the aggregate of North and South. Except drops All
            // from the rows, leaving Motor and Home. The WHERE clause slices on Set0_1 and Claims
            // Paid. "state" is passed as the user state.
            var args = Completed<ExecuteCommandCompletedEventArgs>(h => _client.ExecuteCommandCompleted += h, () => _client.ExecuteCommandAsync(Server,
                "WITH MEMBER [Region].[Region].[Set0_1] AS Aggregate({[Region].[Region].&[North],[Region].[Region].&[South]})" +
                "SELECT NON EMPTY ({[Date].[Calendar].&[2011]}) ON COLUMNS , NON EMPTY (Except({[Product].[Line].[All],[Product].[Line].&[Motor],[Product].[Line].&[Home]},{[Product].[Line].[All]})) ON ROWS " +
                "FROM [Insurance] WHERE (([Region].[Region].[Set0_1]),({[Measures].[Claims Paid]}))", "state"));

            Assert.Equal("state", args.UserState);
            GridDataDto grid = args.Result;
            Assert.Equal("[Date].[Calendar].&[2011]", grid.Axes[0].Positions.Single().Members.Single().UniqueName);
            Assert.Equal(new[] { "[Product].[Line].&[Motor]", "[Product].[Line].&[Home]" }, grid.Axes[1].Positions.Select(p => p.Members.Single().UniqueName));
            // One column and two rows give two cells in row order: Motor 750, then Home 120.
            Assert.Equal(new object[] { 750d, 120d }, grid.Cells.Select(c => c.Value));
        }

        [Fact]
        public void UnknownServerReachesTheCompletedEventAsError()
        {
            // No server named "Unknown" is registered.
            var args = Completed<GetSchemaCompletedEventArgs>(h => _client.GetSchemaCompleted += h, () => _client.GetSchemaAsync(new ServerRegistrationDto { Name = "Unknown" }));

            // The service fault reaches the completion event as Error and is not thrown from the
            // call.
            Assert.IsAssignableFrom<FaultException>(args.Error);
            // Reading Result on args that carry an error throws, and the exception arrives wrapped
            // in TargetInvocationException.
            Assert.Throws<System.Reflection.TargetInvocationException>(() => args.Result);
        }
    }
}
