/*
 * Base for config sheets read from a JSON text asset under Resources into a list of beans.
 * Subclasses supply Equals to match a bean to a key, and GetBean uses it with a per-instance
 * lookup cache.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using jalriNor.Devs;

namespace Config.Sheet {
    public abstract class AbsExcelSheet<BeanType, Key> : MonoBehaviour {
        public List<BeanType> listBean;
        public AbsExcelSheet (string fileName) {

            var textAsset = Resources.Load (fileName) as TextAsset;
            // A parse failure logs the file name and rethrows, so construction fails instead of
            // continuing with no list.
            try {
                listBean = JsonMapper.ToObject<List<BeanType>> (textAsset.text);
            } catch (Exception e) {
                Debug.LogError (fileName + " format error");
                Console.WriteLine (e);
                throw;
            }

            var go = new GameObject ();
        }

        Dictionary<Key, BeanType> cache = new Dictionary<Key, BeanType> ();

        public List<BeanType> ListBean {
            get {
                return listBean;
            }
        }

        public int Count () {
            return listBean.Count;
        }

        public virtual BeanType GetRandomBean () {
            // The int overload of Random.Range excludes its upper bound, so the index falls in
            // 0..Count-1.
            return listBean[UnityEngine.Random.Range (0, listBean.Count)];
        }

        public BeanType GetBean (Key key) {
            BeanType bean;

            cache.TryGetValue (key, out bean);
            if (bean!=null) {
                return bean;
            }
            for (int i = 0; i < listBean.Count; i++) {
                if (Equals (listBean[i], key)) {
                    bean = listBean[i];
                    break;
                }
            }
            // A key with no match is cached as null too; the ContainsKey check stops Add from
            // throwing on that key's later lookups.
            if (!cache.ContainsKey (key)) {
                cache.Add (key, bean);
            }
            return bean;
        }

        void print (string str) {
            Logger.D (str);
        }
        protected abstract bool Equals (BeanType bean, Key key);
    }

}
