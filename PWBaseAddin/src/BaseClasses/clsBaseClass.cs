/*
 * Gives each derived class a dispose pattern. The first Dispose call runs Dispose(true) and
 * suppresses finalization only if that returns true, while the finalizer calls Dispose(false).
 */
using System.Threading;

namespace PWBaseAddin.BaseClasses
{
    public abstract class clsBaseClass : System.IDisposable
    {
        private int m_Disposed = 0;

        ~clsBaseClass()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            // Interlocked.Exchange sets the flag atomically, so repeated or concurrent calls run
            // Dispose(true) at most once.
            if (Interlocked.Exchange(ref this.m_Disposed, 1) == 0)
            {
                if (Dispose(true))
                {
                    System.GC.SuppressFinalize(this);
                }
            }
        }

        protected virtual bool Dispose(bool disposing)
        {
            bool ret = false;

            ret = true;

            return ret;
        }

        public bool IsDisposed
        {
            get
            {
                return (this.m_Disposed != 0);
            }
        }
    }
}
