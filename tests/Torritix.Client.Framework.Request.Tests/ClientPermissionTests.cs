/*
 * Checks that request contexts stack, each disposal restoring the one outside it, that internal
 * and external demands follow the current context kind, and how operator roles and undefined roles
 * translate to permission levels.
 */
using System;
using System.Security.Principal;
using Torritix.Enterprise.Client.Framework.Contract;
using Xunit;

namespace Torritix.Enterprise.Client.Framework.Request.Tests
{
    public class ClientPermissionTests
    {
        [Fact]
        public void ScopesNestAndRestore()
        {
            ClientInfo clientInfo = new ClientInfo();
            using( RequestContext.Create( typeof( IRequestContext ) ) )
            {
                Assert.True( RequestContext.IsInternal( out InternalRequestContext internalContext ) );
                Assert.Equal( typeof( IRequestContext ), internalContext.ContractType );
                using( RequestContext.Create( clientInfo ) )
                {
                    Assert.True( RequestContext.IsExternal( out ExternalRequestContext externalContext ) );
                    Assert.Same( clientInfo, externalContext.ClientInfo );
                    // A Create with no arguments opens an undefined context even inside an
                    // external one; disposing it brings the external context back.
                    using( RequestContext.Create() )
                        Assert.True( RequestContext.IsUndefined() );
                    Assert.True( RequestContext.IsExternal( out ExternalRequestContext _ ) );
                }
                Assert.True( RequestContext.IsInternal( out InternalRequestContext _ ) );
            }
            // With every scope disposed the state is undefined again, the same as before the first
            // Create.
            Assert.True( RequestContext.IsUndefined() );
        }

        [Fact]
        public void DemandsFollowTheContext()
        {
            // With no context open, both kind demands throw, while a level demand passes, here and
            // inside the internal context below.
            Assert.Throws<AllowedInternalClientsOnlyException>( ClientPermission.DemandInternal );
            Assert.Throws<AllowedExternalClientsOnlyException>( ClientPermission.DemandExternal );
            ClientPermission.Demand( ClientPermissionLevel.Administrator );
            using( RequestContext.Create( typeof( IRequestContext ) ) )
            {
                ClientPermission.DemandInternal();
                Assert.Throws<AllowedExternalClientsOnlyException>( ClientPermission.DemandExternal );
                ClientPermission.Demand( ClientPermissionLevel.Administrator );
            }
            using( RequestContext.Create( new ClientInfo() ) )
            {
                ClientPermission.DemandExternal();
                Assert.Throws<AllowedInternalClientsOnlyException>( ClientPermission.DemandInternal );
            }
        }

        [Fact]
        public void OperatorsAreUsersAndUndefinedRolesThrow()
        {
            // These five roles all translate to User.
            foreach( WindowsBuiltInRole role in new[] { WindowsBuiltInRole.AccountOperator, WindowsBuiltInRole.SystemOperator, WindowsBuiltInRole.PrintOperator, WindowsBuiltInRole.BackupOperator, WindowsBuiltInRole.Replicator } )
                Assert.Equal( ClientPermissionLevel.User, ClientPermissionLevelMap.Translate( role ) );
            // 555 is no defined WindowsBuiltInRole value, so Translate rejects it instead of
            // mapping it to a level.
            Assert.Throws<ArgumentOutOfRangeException>( () => ClientPermissionLevelMap.Translate( (WindowsBuiltInRole)555 ) );
        }
    }
}
