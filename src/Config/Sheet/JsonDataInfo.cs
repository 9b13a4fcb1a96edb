/*
 * Component exposing a public, serialized list of CarBean entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config.Sheet
{
    public class JsonDataInfo : MonoBehaviour {
        public List<CarBean> list;
    }
}
