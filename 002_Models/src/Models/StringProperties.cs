/*
 * A string-to-string dictionary with null-tolerant access: reading a missing key gives null, and
 * storing null deletes the key. Equality treats a missing key, a null value and an empty string as
 * the same. Serialization stores the keys as an array and each value by its key's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class StringProperties : Dictionary<string, string>, ICesModel<StringProperties>, ISerializable
    {
        public const int schema = 1;
        public StringProperties()
            : base()
        {
        }

        public string Get(string name)
        {
            if (ContainsKey(name)) return this[name];
            else return null;
        }

        public void Set(string name, string value)
        {
            // A null value removes the entry instead of storing null, so Get returns null for both
            // cases.
            if (value == null) Remove(name);
            else this[name] = value;
        }

        #region ICesModel<StringProperties> 成员

        public bool AreEqual(StringProperties other)
        {
            // Keys seen on this side are removed from the copy, and any key left only in other
            // must be null or empty. So {"a": ""} equals {}, but {"a": "x"} does not.
            var otherKeys = other.Keys.ToList();
            foreach (var key in Keys)
            {
                var value = this[key] ?? string.Empty;
                var otherValue = string.Empty;
                if (other.ContainsKey(key)) otherValue = other[key] ?? string.Empty;
                if (value != otherValue) return false;

                otherKeys.Remove(key);
            }
            foreach (var key in otherKeys)
            {
                if (!string.IsNullOrEmpty(other[key])) return false;
            }
            return true;
        }

        public StringProperties DeepClone()
        {
            var target = new StringProperties();
            foreach (var key in Keys) target.Add(key, this[key]);
            return target;
        }

        #endregion

        #region ISerializable 成员

        protected StringProperties(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");
            // Fills this dictionary from the "Items" key array and its indexed values.
            info.ReadDictionary("Items", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddDictionary("Items", this);
        }
        #endregion
    }
}
