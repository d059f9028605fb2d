// Stand-in for .NET 9's System.Threading.Lock, which net48 lacks (the Polyfill package has it, but it makes the
// client's own extension methods ambiguous): the members the client calls, EnterScope and the scope that leaves the
// lock when disposed (as `lock` on a Lock does), over Monitor. Used by 140's CurrentServerTimeProvider.
namespace System.Threading
{
    public sealed class Lock
    {
        public Scope EnterScope()
        {
            Monitor.Enter(this);
            return new Scope(this);
        }

        public ref struct Scope
        {
            private readonly Lock _owner;

            internal Scope(Lock owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                Monitor.Exit(_owner);
            }
        }
    }
}
