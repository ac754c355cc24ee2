using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

namespace Cylarel.Jabiru.Services.Common
{
    [Serializable, CollectionDataContract]
    public class SettingsList : IList<Setting>
    {
        private SortedDictionary<string, Setting> _internalList;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsList"/> class.
        /// </summary>
        public SettingsList()
        {
            InternalList = new SortedDictionary<string, Setting>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsList"/> class.
        /// </summary>
        /// <param name="serializedData">The serialized data.</param>
        public SettingsList(string serializedData)
        {
            ConvertFromString(serializedData);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsList"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        public SettingsList(SortedDictionary<string, string> items)
        {
            InternalList = new SortedDictionary<string, Setting>();

            if (null != items)
            {
                foreach (KeyValuePair<string, string> pair in items)
                {
                    Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsList"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        public SettingsList(SortedDictionary<string, Setting> items)
        {
            InternalList = new SortedDictionary<string, Setting>();

            if (null != items)
            {
                foreach (Setting setting in items.Values)
                {
                    Add(setting.Key, setting.Value);
                }
            }
        }

        #region Implementation of IList<Setting>
        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.</param>
        /// <returns>
        /// The index of <paramref name="item"/> if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(Setting item)
        {
            int index = 0;

            foreach (KeyValuePair<string, Setting> pair in InternalList)
            {
                if (item == pair.Value)
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Gets the key of index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private string GetKeyOfIndex(int index)
        {
            int currentIndex = 0;
            foreach (KeyValuePair<string, Setting> pair in InternalList)
            {
                if (index == currentIndex)
                {
                    return pair.Key;
                }

                currentIndex++;
            }

            return string.Empty;
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/> at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, Setting item)
        {
            InternalList.Add(item.Key, item);
        }

        /// <summary>
        /// Removes the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/> item at the specified index.
        /// </summary>
        /// <param name="index">The index of the item to remove.</param>
        public void RemoveAt(int index)
        {
            string key = GetKeyOfIndex(index);
            InternalList.Remove(key);
        }
        #endregion
        #region Implementation of ICollection<Setting>
        /// <summary>
        /// Adds an item to the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/> list.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.</param>
        public void Add(Setting item)
        {
            InternalList.Add(item.Key, item);
        }

        /// <summary>
        /// Adds the specified key to the setting collection.
        /// </summary>
        /// <param name="key">The setting key.</param>
        /// <param name="value">The setting value.</param>
        public void Add(string key, string value)
        {
            Setting setting = new Setting();
            setting.Key = key;
            setting.Value = value;

            Add(setting);
        }

        /// <summary>
        /// Removes all items from the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.
        /// </summary>
        public void Clear()
        {
            InternalList.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.</param>
        /// <returns>
        /// true if item is found in the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>; otherwise, false.
        /// </returns>
        public bool Contains(Setting item)
        {
            return InternalList.ContainsValue(item);
        }

        /// <summary>
        /// Determines whether the setting collection contains the specified key.
        /// </summary>
        /// <param name="key">The setting key.</param>
        /// <returns>
        /// <c>true</c> if the setting collection contains the specified key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            return InternalList.ContainsKey(key);
        }

        /// <summary>
        /// Copies the elements of the Setting list to an array, starting at a particular array index.
        /// </summary>
        /// <param name="array">Array to get the items from the Setting list.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="array"/> is null.</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.</exception>
        /// <exception cref="T:System.ArgumentException"><paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.</exception>
        public void CopyTo(Setting[] array, int arrayIndex)
        {
            for (int index = 0; index < InternalList.Count; index++)
            {
                // Get the key of the current index
                string key = GetKeyOfIndex(index);
                array[index + arrayIndex] = InternalList[key];
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.</param>
        /// <returns>
        /// true if item was successfully removed from the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/>.
        /// </returns>
        public bool Remove(Setting item)
        {
            return InternalList.Remove(item.Key);
        }
        #endregion
        #region Implementation of IEnumerable<Setting>
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<Setting> GetEnumerator()
        {
            return InternalList.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return InternalList.Values.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is SettingsList))
            {
                return false;
            }

            return Equals(obj as SettingsList);
        }

        /// <summary>
        /// Determines whether the specified <see cref="SettingsList"/> is equal to this instance.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="SettingsList"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(SettingsList list)
        {
            if (null == list)
            {
                return false;
            }

            if (Count != list.Count)
            {
                return false;
            }

            using (IEnumerator<Setting> other = list.GetEnumerator())
            {
                foreach (Setting setting in this)
                {
                    other.MoveNext();
                    if (setting.Key != other.Current.Key || setting.Value != other.Current.Value)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            StringBuilder output = new StringBuilder(GetType().FullName + "|");
            foreach (Setting setting in this)
            {
                output.AppendFormat("{0}{1}{2}", setting.Key, ":", setting.Value);
            }

            return output.ToString().GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            string output = String.Empty;
            if (Count > 0)
            {
                using (StringWriter buffer = new StringWriter(CultureInfo.InvariantCulture))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof (SettingsList));
                    xmlSerializer.Serialize(buffer, this);

                    output = buffer.ToString();
                }
            }

            return output;
        }

        /// <summary>
        /// Converts the settings object to a sorted dictionary.
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> ToSortedDictionary()
        {
            SortedDictionary<string, string> output = new SortedDictionary<string, string>();
            foreach (Setting setting in this)
            {
                output.Add(setting.Key, setting.Value);
            }

            return output;
        }

        /// <summary>
        /// Converts a sorted dictionary to a setting list object.
        /// </summary>
        /// <param name="items">The keys and values of the settings.</param>
        /// <returns></returns>
        public static SettingsList FromSortedDictionary(SortedDictionary<string, string> items)
        {
            return new SettingsList(items);
        }

        /// <summary>
        /// Converts from string.
        /// </summary>
        /// <param name="serializedData">The settings as the XML string that ToString gives.</param>
        private void ConvertFromString(string serializedData)
        {
            SettingsList settings = null;
            if (!string.IsNullOrEmpty(serializedData))
            {
                using (StringReader reader = new StringReader(serializedData))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof (SettingsList));

                    settings = xmlSerializer.Deserialize(reader) as SettingsList;

                    reader.Close();
                }
            }

            if (null == settings)
            {
                settings = new SettingsList();
            }

            InternalList = new SortedDictionary<string, Setting>();

            foreach (Setting setting in settings)
            {
                Add(setting);
            }
        }

        #region Properties
        /// <summary>
        /// Gets the number of items contained in the set.
        /// </summary>
        /// <returns>The number of items contained in the set.</returns>
        public int Count
        {
            get
            {
                return InternalList.Count;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.String"/> with the specified key.
        /// </summary>
        /// <value></value>
        public string this[string key]
        {
            get
            {
                return InternalList[key].Value;
            }
            set
            {
                InternalList[key].Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>The element at the specified index.</returns>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        public Setting this[int index]
        {
            get
            {
                string key = GetKeyOfIndex(index);
                return InternalList[key];
            }
            set
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                string key = GetKeyOfIndex(index);
                if (key != value.Key)
                {
                    // The setting is kept under its own key; the one it replaces goes.
                    InternalList.Add(value.Key, value);
                    InternalList.Remove(key);
                }

                InternalList[value.Key] = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/> is read-only.
        /// </summary>
        /// <value></value>
        /// <returns>true if the <see cref="T:Cylarel.Jabiru.Services.Common.SettingsList"/> is read-only; otherwise, false.</returns>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the internal list.
        /// </summary>
        /// <value>The internal list.</value>
        private SortedDictionary<string, Setting> InternalList
        {
            get
            {
                return _internalList;
            }
            set
            {
                _internalList = value;
            }
        }
        #endregion
    }
}
