using System;
using System.Collections.Generic;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// Enthält nach Flags getrennte Dictionarys, um neue/veränderte/gelöschte Rechte zu identifizieren. 
    /// </summary>
    /// <typeparam name="T">Typparameter</typeparam>
    public class MemberRightsDiff<T> where T : IMemberRights
    {
        /// <summary>
        /// Rechte, die neu angelegt bzw aktualisiert werden müssen.
        /// </summary>
        public IDictionary<long, T> UpdatableRights { get; set; }

        /// <summary>
        /// Rechte, die neu zugewiesen werden.
        /// </summary>
        public IDictionary<long, T> CreatableRights { get; set; }

        /// <summary>
        /// Rechte, welche entfernt wurden.
        /// </summary>
        public IDictionary<long, T> DeletableRights { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public MemberRightsDiff()
        {
            // Each dictionary allows one entry per key. The same key in several dictionaries is
            // not prevented.
            this.UpdatableRights = new Dictionary<long, T>();
            this.CreatableRights = new Dictionary<long, T>();
            this.DeletableRights = new Dictionary<long, T>();
        }

        /// <summary>
        /// Prüft ob in diesem Diff wirklich Änderungen vorhanden sind.
        /// </summary>
        /// <returns></returns>
        public bool HasChanges()
        {
            // True if any of the three dictionaries holds at least one entry.
            return UpdatableRights.Count > 0 || CreatableRights.Count > 0 || DeletableRights.Count > 0;
        }
    }
}
