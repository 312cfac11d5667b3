// Stand-in for the back end's schema manager service: keeps registered servers in memory and
// answers schema, member and statement requests from the in-memory analysis server.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.Services
{
    [ServiceContract(Name = "ISchemaManagerService", Namespace = "http://tempuri.org/")]
    public interface ISchemaManagerService
    {
        [OperationContract]
        ObservableCollection<ServerRegistrationDto> GetRegisteredServers();

        [OperationContract]
        ServerRegistrationDto RegisterServer(ServerRegistrationDto serverToRegister);

        [OperationContract]
        ObservableCollection<SchemaRefreshEventDto> RefreshSchema(ServerRegistrationDto serverToRefresh);

        [OperationContract]
        ObservableCollection<CubeDto> GetSchema(ServerRegistrationDto serverToView);

        [OperationContract]
        GridDataDto ExecuteCommand(ServerRegistrationDto serverToView, string commandText);

        [OperationContract]
        ObservableCollection<MemberDto> LoadLevelMembers(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName);

        [OperationContract]
        ObservableCollection<MemberDto> LoadMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName);

        [OperationContract]
        ObservableCollection<MemberDto> LoadFilterMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SchemaManagerService : ISchemaManagerService
    {
        private readonly List<ServerRegistrationDto> _servers = new List<ServerRegistrationDto>();
        private readonly AnalysisServer _analysisServer = new AnalysisServer();

        public ObservableCollection<ServerRegistrationDto> GetRegisteredServers()
        {
            lock (_servers)
                return new ObservableCollection<ServerRegistrationDto>(_servers);
        }

        public ServerRegistrationDto RegisterServer(ServerRegistrationDto serverToRegister)
        {
            lock (_servers)
            {
                _servers.RemoveAll(s => s.Name == serverToRegister.Name);
                _servers.Add(serverToRegister);
            }
            return serverToRegister;
        }

        public ObservableCollection<SchemaRefreshEventDto> RefreshSchema(ServerRegistrationDto serverToRefresh)
        {
            return new ObservableCollection<SchemaRefreshEventDto>(GetSchema(serverToRefresh).Select(cube => new SchemaRefreshEventDto()));
        }

        public ObservableCollection<CubeDto> GetSchema(ServerRegistrationDto serverToView)
        {
            CheckRegistered(serverToView);
            return new ObservableCollection<CubeDto> { _analysisServer.Cube };
        }

        public GridDataDto ExecuteCommand(ServerRegistrationDto serverToView, string commandText)
        {
            CheckRegistered(serverToView);
            try
            {
                return _analysisServer.Execute(commandText);
            }
            catch (System.ArgumentException e)
            {
                throw new FaultException(e.Message);
            }
        }

        public ObservableCollection<MemberDto> LoadLevelMembers(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName)
        {
            CheckCube(serverToView, cube);
            return new ObservableCollection<MemberDto>(_analysisServer.LevelMembers(levelUniqueName));
        }

        public ObservableCollection<MemberDto> LoadMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName)
        {
            CheckCube(serverToView, cube);
            return new ObservableCollection<MemberDto>(_analysisServer.Descendants(memberUniqueName, -1));
        }

        public ObservableCollection<MemberDto> LoadFilterMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber)
        {
            CheckCube(serverToView, cube);
            return new ObservableCollection<MemberDto>(_analysisServer.Descendants(parentMemberUniqueName, levelNumber));
        }

        private void CheckRegistered(ServerRegistrationDto server)
        {
            lock (_servers)
                if (server == null || !_servers.Any(s => s.Name == server.Name))
                    throw new FaultException("The server " + (server == null ? null : server.Name) + " is not registered.");
        }

        private void CheckCube(ServerRegistrationDto server, CubeDto cube)
        {
            CheckRegistered(server);
            if (cube == null || cube.Name != AnalysisServer.CubeName)
                throw new FaultException("The cube " + (cube == null ? null : cube.Name) + " does not exist.");
        }
    }
}
