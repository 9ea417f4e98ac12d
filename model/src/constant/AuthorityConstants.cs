/*
 * Keeps the current authority level in one public static field shared across the application.
 */
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using System.Security.Policy;
using util;


namespace constant
{
    public class AuthorityConstants
    {
        public AuthorityConstants()
        {
        }

        public static AuthorityType curAuthority;
    }
}
