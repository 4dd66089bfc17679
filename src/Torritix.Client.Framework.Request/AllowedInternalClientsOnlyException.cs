/*
 * Exception thrown when an operation reserved for internal callers runs without an internal
 * request context. ClientPermission.DemandInternal throws it through Create.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torritix.Enterprise.Client.Framework.Request
{
    [ExcludeFromCodeCoverage]
    public sealed class AllowedInternalClientsOnlyException : System.Exception
    {
        public AllowedInternalClientsOnlyException()
        {
        }

        public AllowedInternalClientsOnlyException( string message )
         : base( message )
        {
        }

        public AllowedInternalClientsOnlyException( string message, System.Exception innerException )
         : base( message, innerException )
        {
        }

        /// <summary>
        /// Factory that supplies the fixed message, so every permission check that throws reports
        /// the same text.
        /// </summary>
        public static AllowedInternalClientsOnlyException Create()
        {
            return new AllowedInternalClientsOnlyException( "The operation is expected to be called only by internal clients" );
        }
    }
}
