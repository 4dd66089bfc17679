/*
 * Converts between Windows built-in roles and ClientPermissionLevel in both directions.
 * ExternalRequestContext uses the role-to-level direction to rank a caller's roles.
 */
using System.Security.Principal;

namespace Torritix.Enterprise.Client.Framework.Request
{
    internal static class ClientPermissionLevelMap
    {
        /// <summary>
        /// Four roles map to their same-named level, and the operator and replicator roles all
        /// collapse to User. A round trip from one of those roles therefore comes back as
        /// WindowsBuiltInRole.User.
        /// </summary>
        public static ClientPermissionLevel Translate( WindowsBuiltInRole builtInRole )
        {
            switch( builtInRole )
            {
                case WindowsBuiltInRole.Administrator:
                    return ClientPermissionLevel.Administrator;
                case WindowsBuiltInRole.User:
                    return ClientPermissionLevel.User;
                case WindowsBuiltInRole.Guest:
                    return ClientPermissionLevel.Guest;
                case WindowsBuiltInRole.PowerUser:
                    return ClientPermissionLevel.PowerUser;
                case WindowsBuiltInRole.AccountOperator:
                    return ClientPermissionLevel.User;
                case WindowsBuiltInRole.SystemOperator:
                    return ClientPermissionLevel.User;
                case WindowsBuiltInRole.PrintOperator:
                    return ClientPermissionLevel.User;
                case WindowsBuiltInRole.BackupOperator:
                    return ClientPermissionLevel.User;
                case WindowsBuiltInRole.Replicator:
                    return ClientPermissionLevel.User;
                // Any role not listed, including undefined enum values, throws instead of falling
                // back to a level.
                default:
                    throw new System.ArgumentOutOfRangeException( nameof( builtInRole ), builtInRole, null );
            }
        }

        /// <summary>
        /// Inverse for the four levels only, each mapping to the same-named built-in role.
        /// </summary>
        public static WindowsBuiltInRole Translate( ClientPermissionLevel permissionLevel )
        {
            switch (permissionLevel)
            {
                case ClientPermissionLevel.Guest:
                    return WindowsBuiltInRole.Guest;
                case ClientPermissionLevel.User:
                    return WindowsBuiltInRole.User;
                case ClientPermissionLevel.PowerUser:
                    return WindowsBuiltInRole.PowerUser;
                case ClientPermissionLevel.Administrator:
                    return WindowsBuiltInRole.Administrator;
                // A cast value outside the four levels, such as (ClientPermissionLevel)7, lands
                // here and throws.
                default:
                    throw new System.ArgumentOutOfRangeException( nameof(permissionLevel), permissionLevel, null );
            }
        }
    }
}
