/*
 * Holds an external caller's ClientInfo and derives its permission level from a security
 * identifier sent in a header of the current WCF request message. The level is computed on first
 * read and then cached for the life of the instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Torritix.Asimov.FrameworkCore.ObjectExtension;
using Torritix.Enterprise.Client.Framework.Contract;

namespace Torritix.Enterprise.Client.Framework.Request
{
    public sealed class ExternalRequestContext : IRequestContext
    {
        /// <summary>
        /// FindHeader matches on both name and namespace, so both must equal what the sender
        /// writes.
        /// </summary>
        public const string HEADER_NAME = "SecurityID";
        public const string HEADER_NAMESPACE = "http://global.schema.org/validatednamedpipechannel";

        public ClientInfo ClientInfo { get; }

        private ClientPermissionLevel? _PermissionLevel;
        /// <summary>
        /// The nullable backing field caches the result, so the headers are read at most once per
        /// instance. The first read must happen inside a WCF operation because it uses
        /// OperationContext.Current.
        /// </summary>
        public ClientPermissionLevel PermissionLevel => (_PermissionLevel ?? (_PermissionLevel = ReadPermissionLevel())).Value;

        internal ExternalRequestContext( ClientInfo clientInfo )
        {
            ClientInfo = clientInfo;
        }

        private ClientPermissionLevel ReadPermissionLevel()
        {
            MessageHeaders headers = OperationContext.Current.RequestContext.RequestMessage.Headers;
            int position = headers.FindHeader( HEADER_NAME, HEADER_NAMESPACE );
            string value = headers.GetReaderAtHeader( position ).ReadString();
            IList<WindowsBuiltInRole> builtInRoles = new SecurityIdentifier( value ).WmiGetBuiltInRoles( false );
            // Each role becomes a level and the highest wins; for example, roles Administrator and
            // User give Administrator. With no roles, FirstOrDefault yields the enum default,
            // Guest.
            return builtInRoles.Select( ClientPermissionLevelMap.Translate ).OrderByDescending( item => item ).FirstOrDefault();
        }
    }
}
