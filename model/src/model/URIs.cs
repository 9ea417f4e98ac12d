/*
 * Supplies the endpoint addresses used for login, LDAP login, messaging, permission lookup, device
 * signing and analysis ingestion. Each static readonly field is read once from appSettings when
 * the type is first initialized, and it falls back to the built-in address when the key is absent.
 * Config edits made after that point are not picked up while the process keeps running. All
 * members are static, so callers read URIs fields directly and an instance carries no data.
 */
using System.Configuration;

namespace model
{
    public class URIs
    {
        /// <summary>
        /// Login, messaging and permission endpoints; an appSettings key of the same name replaces
        /// each default.
        /// </summary>
        public static readonly string platformURL = ConfigurationManager.AppSettings["platformURL"] ?? "https://platform.example/api/basic-account/v1/user/login/cypher";
        public static readonly string dalberaURL = ConfigurationManager.AppSettings["dalberaURL"] ?? "https://platform.example/api/basic-account/v1/user/login/ldap";
        public static readonly string limsURL = ConfigurationManager.AppSettings["limsURL"] ?? "https://lims.example/LIMS-Server/Service_Gateway";
        public static readonly string sendMessageURL = ConfigurationManager.AppSettings["sendMessageURL"] ?? "https://platform.example/api/basic-message/v1/message/send";
        /// <summary>
        /// The us/en pairs from here down point at two regional hosts with identical paths, and the
        /// cypher and permission pairs use v2 paths.
        /// </summary>
        public static readonly string usLdapURL = ConfigurationManager.AppSettings["usLdapURL"] ?? "https://us.building-cloud.example/api/basic-account/v1/user/login/ldap";
        public static readonly string enLdapURL = ConfigurationManager.AppSettings["enLdapURL"] ?? "https://eu.building-cloud.example/api/basic-account/v1/user/login/ldap";
        public static readonly string usDalberaLdapURL = ConfigurationManager.AppSettings["usDalberaLdapURL"] ?? "https://us.building-cloud.example/api/basic-account/v2/user/login/cypher";
        public static readonly string enDalberaLdapURL = ConfigurationManager.AppSettings["enDalberaLdapURL"] ?? "https://eu.building-cloud.example/api/basic-account/v2/user/login/cypher";
        public static readonly string usAuthorityURL = ConfigurationManager.AppSettings["usAuthorityURL"] ?? "https://us.building-cloud.example/api/basic-account/v2/user/allTenant/page/permission/list";
        public static readonly string enAuthorityURL = ConfigurationManager.AppSettings["enAuthorityURL"] ?? "https://eu.building-cloud.example/api/basic-account/v2/user/allTenant/page/permission/list";
        /// <summary>
        /// The signing and analysis services are reached over plain http by address and port,
        /// unlike the https login hosts.
        /// </summary>
        public static readonly string deviceSignatureURL = ConfigurationManager.AppSettings["deviceSignatureURL"] ?? "http://203.0.113.10:21899";

        public static readonly string analysisURL = ConfigurationManager.AppSettings["analysisURL"] ?? "http://203.0.113.20:8000/api/v1/analysis/ingest-evaluate";

        /// <summary>
        /// The empty public constructor does nothing, and creating an instance is never needed to
        /// reach the static fields.
        /// </summary>
        public URIs()
        {
        }
    }
}
