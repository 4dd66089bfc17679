/*
 * Tracks, per thread, whether the current call is external, internal or undefined. Each Create
 * overload swaps in a new context and returns a disposable that restores the previous one. Scopes
 * therefore nest and must be disposed in reverse order on the same thread.
 */
using System;
using Torritix.Asimov.FrameworkCore;
using Torritix.Enterprise.Client.Framework.Contract;

namespace Torritix.Enterprise.Client.Framework.Request
{
    public static class RequestContext
    {
        /// <summary>
        /// ThreadStatic keeps each thread's context separate, so a context set on one thread is not
        /// seen by code running on another.
        /// </summary>
        [ThreadStatic]
        private static IRequestContext _Current;

        public static bool IsUndefined() => _Current == null;

        /// <summary>
        /// Pattern-matches the current context's type; when it returns false, the out value is
        /// null.
        /// </summary>
        public static bool IsExternal( out ExternalRequestContext context )
        {
            if(_Current is ExternalRequestContext externalRequestContext)
            {
                context = externalRequestContext;
                return true;
            }
            context = null;
            return false;
        }

        public static bool IsInternal( out InternalRequestContext context )
        {
            if(_Current is InternalRequestContext internalRequestContext)
            {
                context = internalRequestContext;
                return true;
            }
            context = null;
            return false;
        }

        internal static IDisposable Create( ClientInfo clientInfo )
        {
            IRequestContext current = _Current;
            _Current = new ExternalRequestContext( clientInfo );
            return Disposable.Create( () => _Current = current );
        }

        internal static IDisposable Create( Type contractType )
        {
            IRequestContext current = _Current;
            _Current = new InternalRequestContext( contractType );
            return Disposable.Create( () => _Current = current );
        }

        /// <summary>
        /// Clears the context for the scope, so IsUndefined is true until disposal restores the
        /// saved value.
        /// </summary>
        internal static IDisposable Create()
        {
            IRequestContext current = _Current;
            _Current = null;
            return Disposable.Create(()=> _Current = current );
        }
    }
}
