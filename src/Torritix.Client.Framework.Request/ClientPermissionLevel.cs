/*
 * Levels are declared lowest to highest, and ClientPermission compares them with <, so declaration
 * order matters.
 */
namespace Torritix.Enterprise.Client.Framework.Request
{
    public enum ClientPermissionLevel
    {
        Guest,
        User,
        PowerUser,
        Administrator
    }
}
