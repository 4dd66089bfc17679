/*
 * Empty interface; the tests pass its type to RequestContext.Create to open an internal context.
 */
namespace Torritix.Enterprise.Client.Framework.Request
{
    public interface IRequestContext
    {
    }
}
