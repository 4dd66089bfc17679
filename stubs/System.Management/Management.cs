// Stands in for WMI, a Windows service, where the OS is not Windows: answers "SELECT * FROM Win32_Group" from the file that WMI_GROUPS names, a line a group, its SID and then the SIDs of its direct members.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException( string message )
         : base( message )
        {
        }
    }

    public class ManagementBaseObject
    {
        private readonly string _Sid;

        internal ManagementBaseObject( string sid )
        {
            _Sid = sid;
        }

        public object this[ string propertyName ] => propertyName == "SID" ? _Sid : throw new ManagementException( "Not found" );
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly IEnumerable<string> _MemberSids;

        internal ManagementObject( string sid, IEnumerable<string> memberSids )
         : base( sid )
        {
            _MemberSids = memberSids;
        }

        /// <summary>
        /// Ignores relatedClass and returns the member SIDs read from the groups file, unlike WMI,
        /// which returns the objects associated through the named class.
        /// </summary>
        public ManagementObjectCollection GetRelated( string relatedClass ) => new ManagementObjectCollection( _MemberSids.Select( sid => new ManagementBaseObject( sid ) ) );
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly IEnumerable<ManagementBaseObject> _Objects;

        internal ManagementObjectCollection( IEnumerable<ManagementBaseObject> objects )
        {
            _Objects = objects;
        }

        public IEnumerator GetEnumerator() => _Objects.GetEnumerator();
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _Query;

        public ManagementObjectSearcher( string queryString )
        {
            _Query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Accepts only this one query text, where WMI parses and runs any WQL query.
            if( !string.Equals( _Query, "SELECT * FROM Win32_Group", StringComparison.OrdinalIgnoreCase ) )
                throw new ManagementException( "Invalid query" );
            string path = Environment.GetEnvironmentVariable( "WMI_GROUPS" );
            if( !File.Exists( path ) )
                throw new ManagementException( "No groups file: set WMI_GROUPS" );
            return new ManagementObjectCollection( File.ReadAllLines( path )
                .Select( line => line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ) )
                .Where( sids => sids.Length > 0 )
                .Select( sids => new ManagementObject( sids[ 0 ], sids.Skip( 1 ).ToArray() ) ) );
        }

        public void Dispose()
        {
        }
    }
}
