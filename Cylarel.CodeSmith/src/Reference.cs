/*
 * Holds one binary or project reference read from an XML element: a mandatory Path and three
 * optional layer flags, each given false as its fallback argument.
 */
namespace Cylarel.CodeSmith
{
    #region Using Directives

    using System.Xml;

    #endregion

    public class Reference
    {
        #region Fields

        private string _path;
        private bool _isServiceReference;
        private bool _isBusinessReference;
        private bool _isDataReference;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Public, unlike the Field and Item constructors, and its properties are settable, so any
        /// caller can build a reference from XML and then change it. A missing Path attribute makes
        /// the Value read throw.
        /// </summary>
        public Reference(XmlNode node, XmlNamespaceManager nsmanager)
        {
            Path = node.SelectSingleNode("@Path", nsmanager).Value;
            IsServiceReference = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@IsServiceReference", nsmanager), false);
            IsBusinessReference = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@IsBusinessReference", nsmanager), false);
            IsDataReference = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@IsDataReference", nsmanager), false);
        }

        #endregion

        #region Public Properties

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public bool IsServiceReference
        {
            get { return _isServiceReference; }
            set { _isServiceReference = value; }
        }

        public bool IsBusinessReference
        {
            get { return _isBusinessReference; }
            set { _isBusinessReference = value; }
        }

        public bool IsDataReference
        {
            get { return _isDataReference; }
            set { _isDataReference = value; }
        }

        #endregion
    }
}
