/*
 * Carries what is needed to name one item to an adapter: its relative location and a set of named
 * identification settings. ItemDetails derives from it, so a details object can be passed wherever
 * a request is expected. Both fields start null.
 */
#region Using

using System.Collections.Generic;

#endregion

namespace Cylarel.Jabiru.DataAdapters
{
    public class ItemDetailsRequest
    {
        #region Member Variables

        private string _relativeLocation;
        private SortedDictionary<string, string> _identificationSettings;

        #endregion

        #region Properties

        public string RelativeLocation
        {
            get
            {
                return _relativeLocation;
            }
            set
            {
                _relativeLocation = value;
            }
        }

        public SortedDictionary<string, string> IdentificationSettings
        {
            get
            {
                return _identificationSettings;
            }
            set
            {
                _identificationSettings = value;
            }
        }

        #endregion
    }
}
