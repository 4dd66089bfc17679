/*
 * Guards operations by inspecting the thread's current context from RequestContext. It checks an
 * external caller's level and can require the caller to be internal or external.
 */
namespace Torritix.Enterprise.Client.Framework.Request
{
    public static class ClientPermission
    {
        public static void Demand( ClientPermissionLevel level )
        {
            // Only external contexts are level-checked, so with an internal or undefined context
            // the demand passes. For example, PermissionLevel User against a demanded PowerUser
            // gives User < PowerUser, so it throws.
            if(  RequestContext.IsExternal( out ExternalRequestContext context ) )
            {
                if( context.PermissionLevel < level )
                    throw new System.UnauthorizedAccessException( "Client permission level is lower than the demanded level for the requested operation" );
            }
        }

        public static void DemandInternal()
        {
            if(  !RequestContext.IsInternal( out InternalRequestContext _ ) )
                throw AllowedInternalClientsOnlyException.Create();
        }

        public static void DemandExternal()
        {
            if(  !RequestContext.IsExternal( out ExternalRequestContext _ ) )
                throw AllowedExternalClientsOnlyException.Create();
        }
    }
}
