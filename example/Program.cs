/*
 * Hosts PermissionService in-process on a loopback HTTP address, sends it one call carrying a SID
 * in a message header, and returns the reply or the fault message. The service checks the call
 * inside an external request context, where the tests show the caller's level follows from that
 * SID.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Torritix.Enterprise.Client.Framework.Contract;

namespace Torritix.Enterprise.Client.Framework.Request.Example
{
    [ServiceContract]
    public interface IPermissionService
    {
        [OperationContract]
        string Demand( ClientPermissionLevel level );
    }

    /// <summary>
    /// Lets the demand's exception message reach the client as the fault message, which Call
    /// returns; without it WCF sends a generic text instead.
    /// </summary>
    [ServiceBehavior( IncludeExceptionDetailInFaults = true )]
    public class PermissionService : IPermissionService
    {
        public string Demand( ClientPermissionLevel level )
        {
            using( RequestContext.Create( new ClientInfo() ) )
            {
                ClientPermission.DemandExternal();
                ClientPermission.Demand( level );
                // The result is not checked because DemandExternal has already required an
                // external context.
                RequestContext.IsExternal( out ExternalRequestContext context );
                return $"Granted {level}: the caller's level is {context.PermissionLevel}";
            }
        }
    }

    public static class Program
    {
        private const string ADDRESS = "http://127.0.0.1:8731/permission";

        public static string Call( string sid, ClientPermissionLevel level )
        {
            using( ServiceHost host = new ServiceHost( typeof( PermissionService ) ) )
            {
                host.AddServiceEndpoint( typeof( IPermissionService ), new BasicHttpBinding(), ADDRESS );
                host.Open();
                ChannelFactory<IPermissionService> factory = new ChannelFactory<IPermissionService>( new BasicHttpBinding(), ADDRESS );
                IPermissionService channel = factory.CreateChannel();
                try
                {
                    // The scope makes OperationContext.Current this channel's context, so the
                    // header below goes out only with the call made inside it.
                    using( new OperationContextScope( (IContextChannel)channel ) )
                    {
                        OperationContext.Current.OutgoingMessageHeaders.Add( MessageHeader.CreateHeader( ExternalRequestContext.HEADER_NAME, ExternalRequestContext.HEADER_NAMESPACE, sid ) );
                        return channel.Demand( level );
                    }
                }
                catch( FaultException exception )
                {
                    return exception.Message;
                }
                finally
                {
                    factory.Abort();
                }
            }
        }

        public static void Main( string[] args ) => Console.WriteLine( Call( args[ 0 ], (ClientPermissionLevel)Enum.Parse( typeof( ClientPermissionLevel ), args[ 1 ] ) ) );
    }
}
