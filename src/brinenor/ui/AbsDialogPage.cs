/*
 * Base for dialog pages. After AbsPage builds and hides the prefab, the constructor wires an
 * optional close button, raises the dialog's panels by depth, then hides the page again. The close
 * button goes back through SdUIManager.Last, and Show can play a scale tween that ends in
 * OnShowAnimationFinished.
 */
using player.Util.ngui;
using System;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace brinenor.ui
{
    public abstract class AbsDialogPage : AbsPage
    {
        protected abstract String ClosePath();
        protected UIPanel uiPanel;

        public int dialogDepth = 200;
        protected bool openAnimation = true;
		public AbsDialogPage(UILife life, string prefabName) : base(life, PageType.Dialogue, false, prefabName)
		{
            // The base constructor left the page inactive. Activating it lets
            // GetComponentsInChildren find the nested panels, since it skips inactive objects by
            // default.
            panelTrans.gameObject.SetActiveRecursively(true);
            if (ClosePath() != String.Empty && panelTrans.Find(ClosePath()) != null)
            {
                var widget = panelTrans.FindComponent<UIWidget>(ClosePath());
                if (widget != null) NGUITools.AddMissingComponent<BoxCollider>(widget.gameObject);
                GameObjectHelper.AddButtonScriptInChild(panelTrans, ClosePath(), BtnClosePage, GameObjectHelper.BtnType.Normal, false);
            }
            
            uiPanel = panelTrans.GetComponent<UIPanel>();
            uiPanel.depth = dialogDepth;
            UIPanel[] panels = panelTrans.GetComponentsInChildren<UIPanel>();

            for (int i = 0; i < panels.Length; i++)
            {
                UIPanel panel = panels[i];

                if (panel != uiPanel)
                {
                    // Nested panels sit above the root panel at 201 plus their array index. With
                    // the root at index 0, the next two panels get 202 and 203.
                    panel.depth = dialogDepth + 1 + i;
                }
            }
            panelTrans.gameObject.SetActiveRecursively(false);
		}

		protected virtual void BtnClosePage()
		{
			SdUIManager.Instance.Last();
		}

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            if (openAnimation)
            {
                GameObject.AddScaleTween(0.5f, 1, 0.1f, UITweener.Style.Once,onFinished: OnShowAnimationFinished);
            }
        }

        protected virtual void OnShowAnimationFinished() { }

        public override void Close()
        {
            base.Close();
        }
	}
}
