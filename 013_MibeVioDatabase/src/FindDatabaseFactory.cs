/*
 * Collection filter that selects the database factory matching a provider name and server version;
 * Match casts each candidate to DatabaseFactory and lets the factory decide.
 */
using MibeVio.Types;

namespace MibeVio.Database
{
    public class FindDatabaseFactory : CollectionFilter
    {
        private string providerName;
        private string serverVersion;
        public FindDatabaseFactory( Provider provider, string serverVersion )
        {
            // Only the provider's name is kept; the Provider object itself is not stored.
            this.providerName = provider.Name;
            this.serverVersion = serverVersion;
        }
        public FindDatabaseFactory(string providerName, string serverVersion)
        {
            this.providerName = providerName;
            this.serverVersion = serverVersion;
        }

        public override bool Match(object o)
        {
            // An element that is not a DatabaseFactory throws InvalidCastException.
            return ((DatabaseFactory)o).Match( this.providerName, this.serverVersion);
        }
    }
}
