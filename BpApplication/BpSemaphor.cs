/*
 * Serializes access with two process-wide locks, one per BpSemaphorType. Constructing a BpSemaphor
 * takes the lock for its type, waiting up to the timeout (30000 ms by default) and throwing if it
 * cannot get it. Dispose releases the lock, which pairs naturally with a using block.
 */
using System;
using System.Threading;

namespace BpApplication
{
    /// <summary>
    /// Gibt die Semaphor Typen an 
    /// </summary>
    public enum BpSemaphorType
    {
        Init,
        Close
    }

    /// <summary>
    /// Sperre für den Zugriff auf Büro+
    /// </summary>
    public class BpSemaphor : IDisposable
    {
        private static object _semaphorInit = new object();
        private static object _semaphorClose = new object();

        private System.Object semaphor;

        public BpSemaphor(BpSemaphorType SemType)
            : this(SemType, 30000)
        { 
        }

        public BpSemaphor(BpSemaphorType SemType, int Timeout)
        {
            semaphor = SemType == BpSemaphorType.Init ? _semaphorInit : _semaphorClose;

            // Monitor locks are re-entrant, so one thread can nest instances, and the Init and
            // Close locks do not block each other.
            if (!System.Threading.Monitor.TryEnter(semaphor, Timeout))
            {
                throw new Exception("Fehler beim Zugriff auf Büro+ Semaphor");
            }
        }

        public void Dispose()
        {
            // Exit must run on the thread that entered, otherwise Monitor throws
            // SynchronizationLockException.
            System.Threading.Monitor.Exit(semaphor);
        }
    }
}
