/*
 * Adapts a ServerRegistrationDto to the Infragistics IDatabase shape by filling the descriptive
 * properties once in the constructor, and exposes the DTO itself through ServerRegistration.
 */
using Infragistics.Olap.Data.Xmla;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Database : IDatabase
    {
        public Database(ServerRegistrationDto serverRegistrationDto)
        {
            ServerRegistration = serverRegistrationDto;
            Name = serverRegistrationDto.Name;
            // UniqueName and Caption both reuse the registration Name, so two registrations with
            // the same name give databases that look the same.
            UniqueName = serverRegistrationDto.Name;
            Caption = serverRegistrationDto.Name;
            Description = serverRegistrationDto.Description;
        }
        public string Name { get; private set; }

        public string UniqueName { get; private set; }

        public string Caption { get; private set; }

        public string Description { get; private set; }

        public ServerRegistrationDto ServerRegistration { get; private set; }
    }
}
