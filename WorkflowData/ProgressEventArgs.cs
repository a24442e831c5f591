using System;

namespace WorkflowData
{
    /// <summary>
    /// Count and MaxValue are not checked against each other. Count may exceed MaxValue, or both
    /// may be zero.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Name der aktuellen DatenSync-Aktion
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Count der abgearbeiteten Daten
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// MaxValue der abzuarbeitenden Daten
        /// </summary>
        public int MaxValue { get; set; }

        /// <summary>
        /// Bereich auf cancel gedrückt wurde
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Info wieviele sätze geändert wurden
        /// </summary>
        public int ChangeCount { get; set; }

        /// <summary>
        /// Info wieviele sätze neu angefügt wurden
        /// </summary>
        public int NewCount { get; set; }

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public ProgressEventArgs()
        {
            // The default constructor sets only Cancel. ActionName stays null here, while the
            // other constructors set it to empty.
            this.Cancel = false;
        }

        /// <summary>
        /// Speziell-Konstruktor
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="MaxValue"></param>
        public ProgressEventArgs(int Count, int MaxValue) : this()
        {
            // The ActionName and four-counter overloads chain through this one, so they start from
            // an empty ActionName and zero counts before setting their own values.
            this.ActionName = string.Empty;
            this.Count = Count;
            this.MaxValue = MaxValue;
            this.Cancel = false;
            this.ChangeCount = 0;
            this.NewCount = 0;
        }

        /// <summary>
        /// Speziell-Konstruktor
        /// </summary>
        /// <param name="ActionName"></param>
        /// <param name="Count"></param>
        /// <param name="MaxValue"></param>
        public ProgressEventArgs(string ActionName, int Count, int MaxValue) : this(Count, MaxValue)
        {
            // Overwrites the empty ActionName set by the chained constructor.
            this.ActionName = ActionName;
        }

        /// <summary>
        /// Speziell-Konstruktor
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="MaxValue"></param>
        /// <param name="NewCount"></param>
        /// <param name="ChangeCount"></param>
        public ProgressEventArgs(int Count, int MaxValue, int NewCount, int ChangeCount) : this(Count, MaxValue)
        {
            // Parameter order is NewCount, then ChangeCount. Both are int, so swapped arguments
            // compile unnoticed.
            this.NewCount = NewCount;
            this.ChangeCount = ChangeCount;
        }
    }
}
