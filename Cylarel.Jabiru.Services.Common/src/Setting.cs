/*
 * Carries one string key and value as a serializable data contract; SettingsList stores each
 * Setting under its Key.
 */
using System;
using System.Runtime.Serialization;

namespace Cylarel.Jabiru.Services.Common
{
    [Serializable, DataContract]
    public class Setting
    {
        private string _key;
        private string _value;

        [DataMember]
        public string Key
        {
            get
            {
                return _key;
            }
            // SettingsList files a Setting under the Key it had when added, so changing Key
            // afterwards does not re-file it.
            set
            {
                _key = value;
            }
        }

        [DataMember]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
