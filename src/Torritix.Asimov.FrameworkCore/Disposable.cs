/*
 * Turns an action into an IDisposable for using blocks; every Dispose call runs the action again,
 * with no guard.
 */
using System;

namespace Torritix.Asimov.FrameworkCore
{
    public sealed class Disposable : IDisposable
    {
        private readonly Action _Dispose;

        private Disposable( Action dispose )
        {
            _Dispose = dispose;
        }

        public static IDisposable Create( Action dispose ) => new Disposable( dispose );

        public void Dispose() => _Dispose();
    }
}
