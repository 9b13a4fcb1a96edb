/*
 * Base for every UI page. The constructor fetches the prefab from the object pool, parents it
 * under a TTUIRoot root, lets the subclass initialise it, hooks click components to OnClick, and
 * leaves it hidden. Show and Close toggle the object, notify registered widgets, inform
 * TimeHandler and start or cancel a per-frame Update. LastPage links each page to the one before
 * it, forming the back chain SdUIManager walks.
 */
using System.Collections.Generic;
using Song.Unity.GameObjects;
using UnityEngine;
using Util;

namespace brinenor.ui
{
    public abstract class AbsPage
    {
        public UILife life;
        public PageType pageType;
        public bool hasTopbar;
        public string prefabName;

        AbsPage mLastPage;
        UIAtlas mAtlas;
        Transform mTransform;
        UIStretch mStretch;
        GameObject mGameObject;
        UIPanel mPanel;
        ITimeEvent updateEvent;

        protected bool hideAdOnClose = true;
        protected bool isClearTimeEvent = true;

        Dictionary<AbsPage, bool> vis = new Dictionary<AbsPage, bool>();
        Dictionary<string, IWidget> widgets = new Dictionary<string, IWidget>();
        List<IWidget> widgetsList = new List<IWidget>();

        protected abstract void OnInitiate();

        /// <summary>
        /// OnInitiate runs after the prefab exists, so subclasses can reach its children.
        /// InitNguiClick runs while the object is still active, so GetComponentsInChildren sees
        /// every click component; only then is the object deactivated.
        /// </summary>
        protected AbsPage(UILife life, PageType pageType, bool hasTopbar, string prefabName)
        {
            this.life = life;
            this.pageType = pageType;
            this.hasTopbar = hasTopbar;
            this.prefabName = prefabName;
            InstantiateUI();
            OnInitiate();
            InitNguiClick();
            mGameObject.SetActiveRecursively(false);
        }

        public UIAtlas atlas
        {
            get
            {
                if (mAtlas == null)
                {
                    mAtlas = panelTrans.GetComponentInChildren<UISprite>().atlas;
                }
                return mAtlas;
            }
        }

        public virtual AbsPage LastPage
        {
            get
            {
                return mLastPage;
            }
            // A link that would form a cycle is refused and the old value kept. With A.LastPage =
            // B, setting B.LastPage = A gives the chain B, A, B, so B keeps its previous link. A
            // page set as its own LastPage is refused the same way.
            set
            {
                AbsPage previous = mLastPage;
                mLastPage = value;
                if (IsLoopLastPage())
                {
                    mLastPage = previous;
                }
            }
        }

        /// <summary>
        /// 上一页链中是否出现循环
        /// </summary>
        public bool IsLoopLastPage()
        {
            vis.Clear();
            vis[this] = true;
            AbsPage page = LastPage;
            while (page != null)
            {
                if (vis.ContainsKey(page) && vis[page])
                {
                    return true;
                }
                vis[page] = true;
                page = page.LastPage;
            }
            return false;
        }

        public Transform panelTrans
        {
            get
            {
                return GameObject.transform;
            }
        }

        public UIStretch stretchPanel
        {
            get
            {
                if (mStretch == null)
                {
                    mStretch = panelTrans.GetComponent<UIStretch>();
                }
                return mStretch;
            }
        }

        /// <summary>
        /// Calls InstantiateUI first, so the object is built on demand if it was never built or has
        /// since been destroyed.
        /// </summary>
        public GameObject GameObject
        {
            get
            {
                InstantiateUI();
                return mGameObject;
            }
        }

        public UIPanel panel
        {
            get
            {
                if (mPanel == null)
                {
                    mPanel = GameObject.GetComponent<UIPanel>();
                }
                return mPanel;
            }
        }

        public bool IsShow
        {
            get
            {
                return panelTrans.gameObject.active;
            }
        }

        void InitNguiClick()
        {
            foreach (NGUIClick click in GameObject.GetComponentsInChildren<NGUIClick>())
            {
                click.onOriginClick += OnClick;
            }
        }

        public virtual void OnClick(GameObject go)
        {
        }

        /// <summary>
        /// Cancels any schedule left from an earlier Show before making a new one, so repeated Show
        /// calls leave one per-frame Update running.
        /// </summary>
        public virtual void Show(params object[] parms)
        {
            if (GameObject != null)
            {
                GameObject.SetActiveRecursively(true);
            }
            TimeHandler.Instance.Active(GetType(), isClearTimeEvent);
            foreach (IWidget widget in widgets.Values)
            {
                widget.OnPageShow();
            }
            if (updateEvent != null)
            {
                updateEvent.Cancel();
            }
            updateEvent = TimeHandler.Instance.Default.ScheduleOnFrameUpdate(time => Update());
        }

        public void Update()
        {
            // Widgets update in registration order, and only while the page object is active.
            if (panelTrans.gameObject.activeSelf)
            {
                for (int i = 0; i < widgetsList.Count; i++)
                {
                    widgetsList[i].Update();
                }
            }
        }

        public virtual void Close()
        {
            if (GameObject != null)
            {
                GameObject.SetActiveRecursively(false);
            }
            if (updateEvent != null)
            {
                updateEvent.Cancel();
            }
            TimeHandler.Instance.UnActive(GetType());
            foreach (IWidget widget in widgets.Values)
            {
                widget.OnPageClose();
            }
        }

        public void InstantiateUI()
        {
            if (mGameObject != null)
            {
                return;
            }

            mGameObject = ObjectPoolMgr.Instance.GetObj(string.Empty, UIConfig.GetPrefabPath(prefabName), false);
            mGameObject.SetActiveRecursively(true);
            UISprite sprite = mGameObject.GetComponentInChildren<UISprite>();
            if (sprite != null)
            {
                mAtlas = sprite.atlas;
            }

            Transform parent;
            // Global pages go under fixedRoot whatever their type, dialogs under popupRoot, and
            // everything else under normalRoot.
            if (life == UILife.GLOBAL)
            {
                parent = GetTTUIRoot().fixedRoot;
            }
            else if (pageType == PageType.Dialogue)
            {
                parent = GetTTUIRoot().popupRoot;
            }
            else
            {
                parent = GetTTUIRoot().normalRoot;
            }
            // Rotation, scale and position are reset after parenting, so the page sits at its
            // root's origin with unit scale.
            mGameObject.transform.SetParent(parent);
            mGameObject.transform.localEulerAngles = Vector3.zero;
            mGameObject.transform.localScale = Vector3.one;
            mGameObject.transform.localPosition = Vector3.zero;

            foreach (UIStretch stretch in mGameObject.GetComponentsInChildren<UIStretch>())
            {
                stretch.uiCamera = GetUICamera();
            }
            foreach (UIAnchor anchor in mGameObject.GetComponentsInChildren<UIAnchor>())
            {
                anchor.uiCamera = GetUICamera();
            }
            if (life == UILife.GLOBAL)
            {
                foreach (Transform child in mGameObject.GetComponentsInChildren<Transform>())
                {
                    Object.DontDestroyOnLoad(child.gameObject);
                }
            }
        }

        /// <summary>
        /// GetUICamera does not call this method and reads TTUIRoot.Instance itself, so moving a
        /// page to another root and camera needs both overridden.
        /// </summary>
        protected virtual TTUIRoot GetTTUIRoot()
        {
            return TTUIRoot.Instance;
        }

        protected virtual Camera GetUICamera()
        {
            return TTUIRoot.Instance.uiCamera;
        }

        protected T RegisterWidget<T>(T widget) where T : IWidget
        {
            // Keys by the widget's runtime type name, so registering two widgets of one type
            // throws from Dictionary.Add before the list changes.
            widgets.Add(widget.GetType().ToString(), widget);
            widgetsList.Add(widget);
            return widget;
        }

        public T GetWidget<T>() where T : IWidget
        {
            IWidget widget;
            // Looks up by typeof(T), so T must be the exact registered type, not a base type or
            // interface. A missing widget gives null for class types.
            widgets.TryGetValue(typeof(T).ToString(), out widget);
            return (T)widget;
        }
    }
}
