/*
 * Marks a request as internal and records the contract type it was created for.
 */
using System;

namespace Torritix.Enterprise.Client.Framework.Request
{
    public sealed class InternalRequestContext : IRequestContext
    {
        public Type ContractType { get; }

        internal InternalRequestContext( Type contractType )
        {
            ContractType = contractType;
        }
    }
}
