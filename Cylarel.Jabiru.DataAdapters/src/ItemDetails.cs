/*
 * Adds to an item request what an adapter can report about that item, such as its name, existence,
 * metadata, size, checksum and type. Each property is a plain get/set over its field with no
 * checks, so any value, null included, is kept as given. Until set, the reference fields are null,
 * Exists is false and DataSize is 0.
 */
#region Using

using System.Collections.Generic;

#endregion

namespace Cylarel.Jabiru.DataAdapters
{
    public class ItemDetails : ItemDetailsRequest
    {
        #region Member Variables

        private string _displayName;
        private bool _exists;
        /// <summary>
        /// The dictionary is kept by reference, so later changes through the caller's copy show up
        /// here too.
        /// </summary>
        private SortedDictionary<string, string> _metaData;
        /// <summary>
        /// A long holds sizes above the int range. The default of 0 looks the same as a truly empty
        /// item.
        /// </summary>
        private long _dataSize;
        /// <summary>
        /// The array is stored and returned by reference, so changing it elsewhere changes this
        /// item's checksum as well.
        /// </summary>
        private byte[] _sha1Checksum;
        private string _mimeType;
        private string _fileExtension;

        #endregion

        #region Properties

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// A new instance reports false until a setter runs.
        /// </summary>
        public bool Exists
        {
            get
            {
                return _exists;
            }
            set
            {
                _exists = value;
            }
        }

        public SortedDictionary<string, string> Metadata
        {
            get
            {
                return _metaData;
            }
            set
            {
                _metaData = value;
            }
        }

        public long DataSize
        {
            get
            {
                return _dataSize;
            }
            set
            {
                _dataSize = value;
            }
        }

        public byte[] Sha1Checksum
        {
            get
            {
                return _sha1Checksum;
            }
            set
            {
                _sha1Checksum = value;
            }
        }

        public string MimeType
        {
            get
            {
                return _mimeType;
            }
            set
            {
                _mimeType = value;
            }
        }

        public string FileExtension
        {
            get
            {
                return _fileExtension;
            }
            set
            {
                _fileExtension = value;
            }
        }

        #endregion
    }
}
