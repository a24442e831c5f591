/*
 * Takes a Monitor lock on the given object in the constructor, waiting up to TimeoutMs and
 * throwing if that time runs out, and releases the lock in Dispose. It fits a using block on one
 * thread.
 */
using System;
using System.Threading;

namespace WorkflowData
{
    public class Semaphor : IDisposable
    {
        private object _semaphorObject;

        public Semaphor(object semaphorObject, int TimeoutMs)
        {
            _semaphorObject = semaphorObject;
            if (!Monitor.TryEnter(_semaphorObject, TimeoutMs))
                throw new Exception("Fehler bei Zugriff auf Semaphor");
        }

        public void Dispose()
        {
            Monitor.Exit(_semaphorObject);
        }
    }
}
