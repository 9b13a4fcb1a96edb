/*
 * Switches between groups of GameObjects so that only the chosen group is active. Setting Number
 * turns on the group at that index and turns off every other group.
 */
using player.Util.ngui;
using DorraTo.ScreenEffect;
using brinenor.unity.@extension;
using UnityEngine;

namespace Game
{
    public class UIControll : BaseMonoBehaviour
    {
        public ControllGroup[] groups;

        [SerializeField]
        [SetProperty("Number")]
        int index;

        public int Number
        {
            set
            {
                // An index outside 0 to Length − 1 only logs an error and leaves every group as it
                // was. With three groups, Number = 3 is rejected, and Number = 1 turns groups 0
                // and 2 off.
                if (value >= 0 && value < groups.Length)
                {
                    for (int i = 0; i < groups.Length; i++)
                    {
                        groups[i].SetActive(i == value);
                    }
                }
                else
                {
                    Debug.LogError(string.Format("坐标{0}超出[{1},{2}]", value, 0, groups.Length));
                }
            }
        }

        [System.Serializable]
        public class ControllGroup
        {
            public GameObject[] gameObjects;
            public void SetActive(bool active)
            {
                for (int i = 0; i < gameObjects.Length; i++)
                {
                    gameObjects[i].SetActive(active);
                }
            }
        }
    }
}
