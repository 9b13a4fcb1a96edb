/*
 * One preload config entry: pool name, resource path and copy count.
 */
using System;
using UnityEngine;
namespace Song.Unity.GameObjects
{
    [Serializable]
    public class PreAlloc
    {
        //预加载个数
        public int preAllocSize;
        public string name;
        public string path;
    }
}
