/*
 * Keeps a list of excluded applications with no two entries sharing a Path. Add enforces this by
 * calling FindByPath first, and the lookups scan the same list, returning the first match or null.
 */
using System.Collections.Generic;

namespace TouchControl_configuration
{
    public class ExcludedApplications
    {
        private List<ExcludedApplication> _excludedApps = new List<ExcludedApplication>();
        /// <summary>
        /// Returns the live list rather than a copy, so entries added through it skip the path
        /// check in Add.
        /// </summary>
        public List<ExcludedApplication> ExApps
        {
            get
            {
                return _excludedApps;
            }
        }
        /// <summary>
        /// Returns false and leaves the list unchanged when an entry with an equal Path exists;
        /// string == is case-sensitive, so paths differing only in case both get added.
        /// </summary>
        public bool Add(ExcludedApplication ea)
        {
            if (FindByPath(ea.Path) == null)
            {
                _excludedApps.Add(ea);
                return true;
            }
            return false;
        }
        public bool Add(string path, string title)
        {
            return Add(new ExcludedApplication(path, title));
        }
        public void Clear()
        {
            _excludedApps.Clear();
        }
        /// <summary>
        /// Linear scan; returns the first match, or null when none matches.
        /// </summary>
        public ExcludedApplication FindByTitle(string title)
        {
            foreach (ExcludedApplication ea in _excludedApps)
            {
                if(title == ea.Title)
                {
                    return ea;
                }
            }
            return null;
        }
        public ExcludedApplication FindByPath(string path)
        {
            foreach (ExcludedApplication ea in _excludedApps)
            {
                if (ea.Path == path)
                {
                    return ea;
                }
            }
            return null;
        }
        public ExcludedApplication FindByFilename(string filename)
        {
            foreach (ExcludedApplication ea in _excludedApps)
            {
                if (ea.Filename == filename)
                {
                    return ea;
                }
            }
            return null;
        }
        /// <summary>
        /// Does nothing if the entry is absent, since the result of List.Remove is discarded.
        /// </summary>
        public void Remove(ExcludedApplication ea)
        {
            _excludedApps.Remove(ea);
        }
    }
}
