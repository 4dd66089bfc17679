/*
 * Drives WmiGetBuiltInRoles and the example service through the System.Management stub, each test
 * first pointing WMI_GROUPS at a groups file of its own.
 */
using System;
using System.IO;
using System.Management;
using System.Security.Principal;
using Torritix.Asimov.FrameworkCore.ObjectExtension;
using Torritix.Enterprise.Client.Framework.Request.Example;
using Xunit;

namespace Torritix.Enterprise.Client.Framework.Request.Tests
{
    public class WmiGroupsTests
    {
        private const string SID = "S-1-5-21-1-2-3-1001";
        private const string OTHER_SID = "S-1-5-21-1-2-3-1002";

        /// <summary>
        /// Writes a fresh temporary file, one group per line, and sets the process-wide variable,
        /// so the last call decides which file the stub reads.
        /// </summary>
        private static void WriteGroups( params string[] lines )
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines( path, lines );
            Environment.SetEnvironmentVariable( "WMI_GROUPS", path );
        }

        [Fact]
        public void BuiltInRolesAreTheDefinedGroupsOfDirectMembership()
        {
            // Traced: 544 lists SID, Administrator; 545 lists it second, User; 547 lacks it; 555
            // is undefined; the 513 group has no built-in prefix; so two roles remain, in file
            // order.
            WriteGroups( "S-1-5-32-544 " + SID, "S-1-5-32-545 " + OTHER_SID + " " + SID, "S-1-5-32-547 " + OTHER_SID, "S-1-5-32-555 " + SID, "S-1-5-21-1-2-3-513 " + SID );
            Assert.Equal( new[] { WindowsBuiltInRole.Administrator, WindowsBuiltInRole.User }, new SecurityIdentifier( SID ).WmiGetBuiltInRoles( false ) );
        }

        [Fact]
        public void NoGroupsFileGivesNoRolesOrThrows()
        {
            // A new GUID names a file that does not exist, so the stub throws ManagementException.
            Environment.SetEnvironmentVariable( "WMI_GROUPS", Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) );
            SecurityIdentifier sid = new SecurityIdentifier( SID );
            Assert.Empty( sid.WmiGetBuiltInRoles( false ) );
            Assert.Throws<ManagementException>( () => sid.WmiGetBuiltInRoles( true ) );
        }

        [Fact]
        public void ExampleServiceGrantsTheCallersGroupLevel()
        {
            WriteGroups( "S-1-5-32-544 " + SID, "S-1-5-32-545 " + OTHER_SID );
            Assert.Equal( "Granted Administrator: the caller's level is Administrator", Program.Call( SID, ClientPermissionLevel.Administrator ) );
            // OTHER_SID only holds group 545, so its User level fails the Administrator demand and
            // the fault text comes back.
            Assert.Equal( "Client permission level is lower than the demanded level for the requested operation", Program.Call( OTHER_SID, ClientPermissionLevel.Administrator ) );
            Assert.Equal( "Granted User: the caller's level is User", Program.Call( OTHER_SID, ClientPermissionLevel.User ) );
        }
    }
}
