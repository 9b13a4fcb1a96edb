/*
 * Shows a debug label with the root object name of the first loaded map, set on each Show.
 * SetRoadName removes "(Clone)" from the name, the suffix Unity adds to instantiated objects.
 * Clicks are ignored.
 */
using UnityEngine;
using UI;
using Song.Unity.UI;
using Control;
using jalriNor.Unity.GameObjects;
using Song.Unity;

namespace UI.UIForms
{
    public class FixedDebug : FixedUIForm
    {
        private UILabel lbRoadName;

        public override void OnClick(GameObject go)
        {
        }

        public override void Awake()
        {
            base.Awake();
            this.Type.showType = UIFormShowType.Normal;
            this.lbRoadName = this.transform.Find("lb_road_name").GetComponent<UILabel>();
        }

        public void SetRoadName(string name)
        {
            this.lbRoadName.text = name.Replace("(Clone)", string.Empty);
        }

        public override void Show(params object[] messages)
        {
            base.Show(messages);
            Map map = GameManager.Instance.currentGameMode.loadedMap.First.Value;
            this.SetRoadName(map.transform.root.name);
        }
    }
}
