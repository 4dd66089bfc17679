/*
 * Holds no data; passing an instance to RequestContext.Create opens an external context.
 */
namespace Torritix.Enterprise.Client.Framework.Contract
{
    public class ClientInfo
    {
    }
}
