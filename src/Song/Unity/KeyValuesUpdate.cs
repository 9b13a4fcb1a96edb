/*
 * A key and value pair, fixed at construction and read-only after it, that BaseUIForm.SendMessage
 * passes through MessageCenter.
 */
using System;
namespace Song.Unity
{
    public class KeyValuesUpdate
    {
        private string _Key;
        private object _Values;
        public KeyValuesUpdate(string key, object valueObj)
        {
            _Key = key;
            _Values = valueObj;
        }
        public String Key
        {
            get { return _Key; }
        }
        public object Values
        {
            get { return _Values; }
        }
    }
}
