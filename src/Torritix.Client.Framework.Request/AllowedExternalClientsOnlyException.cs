/*
 * Exception thrown when an operation reserved for external callers runs without an external
 * request context. ClientPermission.DemandExternal throws it through Create.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torritix.Enterprise.Client.Framework.Request
{
    [ExcludeFromCodeCoverage]
    public sealed class AllowedExternalClientsOnlyException : System.Exception
    {
        public AllowedExternalClientsOnlyException()
        {
        }

        public AllowedExternalClientsOnlyException( string message )
         : base( message )
        {
        }

        public AllowedExternalClientsOnlyException( string message, System.Exception innerException )
         : base( message, innerException )
        {
        }

        /// <summary>
        /// Factory that supplies the fixed message, so every permission check that throws reports
        /// the same text.
        /// </summary>
        public static AllowedExternalClientsOnlyException Create()
        {
            return new AllowedExternalClientsOnlyException( "The operation is expected to be called only by external clients" );
        }
    }
}
