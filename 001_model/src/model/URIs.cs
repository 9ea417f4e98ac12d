namespace model
{
    public class URIs
    {
        /// <summary>
        /// Login, messaging and permission endpoints are fixed at compile time, so moving to
        /// another host means rebuilding the client.
        /// </summary>
        public static readonly string platformURL = "https://platform.example/api/basic-account/v1/user/login/cypher";
        public static readonly string dalberaURL = "https://platform.example/api/basic-account/v1/user/login/ldap";
        public static readonly string limsURL = "https://lims.example/LIMS-Server/Service_Gateway";
        public static readonly string sendMessageURL = "https://platform.example/api/basic-message/v1/message/send";
        /// <summary>
        /// The us and eu pairs differ only by host, so a region switch must pick the matching entry
        /// from each pair.
        /// </summary>
        public static readonly string usLdapURL = "https://us.building-cloud.example/api/basic-account/v1/user/login/ldap";
        public static readonly string enLdapURL = "https://eu.building-cloud.example/api/basic-account/v1/user/login/ldap";
        public static readonly string usDalberaLdapURL = "https://us.building-cloud.example/api/basic-account/v2/user/login/cypher";
        public static readonly string enDalberaLdapURL = "https://eu.building-cloud.example/api/basic-account/v2/user/login/cypher";
        public static readonly string usAuthorityURL = "https://us.building-cloud.example/api/basic-account/v2/user/allTenant/page/permission/list";
        public static readonly string enAuthorityURL = "https://eu.building-cloud.example/api/basic-account/v2/user/allTenant/page/permission/list";
        /// <summary>
        /// The signing and analysis services are reached over plain http by fixed address and port,
        /// unlike the https login hosts.
        /// </summary>
        public static readonly string deviceSignatureURL = "http://203.0.113.10:21899";

        public static readonly string analysisURL = "http://203.0.113.20:8000/api/v1/analysis/ingest-evaluate";

        /// <summary>
        /// All members are static; an instance carries no state.
        /// </summary>
        public URIs()
        {
        }
    }
}
