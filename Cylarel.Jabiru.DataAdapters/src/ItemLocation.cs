/*
 * Names one place in an adapter's location tree by a display name and a relative location. The
 * adapter methods take and return it to move between parent and child locations. Both fields start
 * null.
 */
#region Using
#endregion

namespace Cylarel.Jabiru.DataAdapters
{
    public class ItemLocation
    {
        #region Variables

        private string _name;
        private string _relativeLocation;

        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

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

        #endregion
    }
}
