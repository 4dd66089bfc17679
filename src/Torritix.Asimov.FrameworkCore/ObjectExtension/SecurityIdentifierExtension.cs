/*
 * Finds the Windows built-in roles held by a SID by listing every group through WMI and keeping
 * those whose related accounts include it, in the order WMI returns the groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Principal;

namespace Torritix.Asimov.FrameworkCore.ObjectExtension
{
    public static class SecurityIdentifierExtension
    {
        private const string BUILT_IN_PREFIX = "S-1-5-32-";

        public static IList<WindowsBuiltInRole> WmiGetBuiltInRoles( this SecurityIdentifier sid, bool throwOnError )
        {
            List<WindowsBuiltInRole> builtInRoles = new List<WindowsBuiltInRole>();
            try
            {
                using( ManagementObjectSearcher searcher = new ManagementObjectSearcher( "SELECT * FROM Win32_Group" ) )
                {
                    foreach( ManagementObject group in searcher.Get() )
                    {
                        string groupSid = (string)group["SID"];
                        // For example, S-1-5-32-544 gives rid 544, Administrator, and is kept if
                        // the SID is a member; S-1-5-32-555 parses but is no defined role, and
                        // other prefixes fail the first test.
                        if( groupSid.StartsWith( BUILT_IN_PREFIX ) && int.TryParse( groupSid.Substring( BUILT_IN_PREFIX.Length ), out int rid )
                            && Enum.IsDefined( typeof( WindowsBuiltInRole ), rid )
                            && group.GetRelated( "Win32_Account" ).Cast<ManagementBaseObject>().Any( member => sid.Value == (string)member["SID"] ) )
                            builtInRoles.Add( (WindowsBuiltInRole)rid );
                    }
                }
            }
            catch( ManagementException ) when( !throwOnError )
            {
                // With throwOnError false a WMI failure gives an empty list, never partial roles;
                // with it true the filter fails and the exception propagates.
                builtInRoles.Clear();
            }
            return builtInRoles;
        }
    }
}
