/*
 * Ordered list of string name/value pairs; both types are marked Serializable.
 */
using System;
using System.Collections.Generic;

namespace BraroTro
{
    [Serializable]
    public class NameValue
    {
        public string EntryName { get; set; }
        public string EntryValue { get; set;}
        public NameValue() {}
        public NameValue(string Name, string Value) { EntryName = Name; EntryValue = Value; }
    }

    [Serializable]
    public class NameValueList : List<NameValue>
    {
        public NameValueList() : base() { }

        /// <summary>
        /// Appends a new pair at the end; duplicate names and null values are kept.
        /// </summary>
        public void Add(String Name, String Value)
        {
           this.Add(new NameValue(Name, Value));
        }
    }

}
