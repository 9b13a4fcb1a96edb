/*
 * Base for NGUI forms. On Awake it activates the form, wires every NGUIClick below it to the
 * abstract OnClick, OnDrag, OnPress and OnHover handlers, and keeps the form across scene loads.
 * Show and Close toggle the GameObject, and LastPage links forms into a back chain that refuses
 * any assignment creating a cycle. Subclasses set the form type and panel depth in their own Awake
 * after calling this one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using brinenor.unity.extension;

namespace Song.Unity.UI
{
    public abstract class BaseUIForm : BaseMonoBehaviour
    {
        /// <summary>
        /// Set by ShowNoEffect and cleared by every plain Show.
        /// </summary>
        public bool noEffectShow;
        /// <summary>
        /// Name of the last page actually kept, including an old one restored after a rejected
        /// cycle.
        /// </summary>
        public string lastName;
        UIPanel mPanel;
        UIType type = new UIType();
        public bool showBanner = true;
        protected BaseUIForm() { }

        /// <summary>
        /// UIPanel层深定义!!!
        /// </summary>
        public const int FullScreenDepth = 1;
        /// <summary>
        /// Panel depths order the layers: full-screen pages at 1, fixed widgets at 10 and popups at
        /// 20, with higher depths drawn on top.
        /// </summary>
        public const int FixedDepth = 10;
        public const int PopupDepth = 20;

        BaseUIForm mLastPage;
        public virtual BaseUIForm LastPage { 
            get { return mLastPage;}
            // Example: with B.LastPage = A, setting A.LastPage = B makes the chain A, B, A;
            // IsLoopLastPage reports a cycle and A keeps its previous last page.
            set {
                var last = mLastPage;
                mLastPage = value;
                if (IsLoopLastPage())
                {
                    UnityEngine.Debug.Log("loop");
                    mLastPage = last;
                }
                if (mLastPage)
                {
                    lastName = mLastPage.name;
                }
            } 
        }
        /// <summary>
        /// Visited set used by IsLoopLastPage and cleared on each call.
        /// </summary>
        Dictionary<BaseUIForm, bool> vis = new Dictionary<BaseUIForm, bool>();
        

        public UIPanel panel 
        { 
            get 
            {
                if (mPanel == null) 
                {
                    mPanel = GetComponent<UIPanel>();
                }
                return mPanel; 
            } 
        }

        public UIType Type
        {
            get { return type; }
            set { type = value; }
        }
        public UIFormType FormType
        {
            get { return Type.formType; }
        }
        /// <summary>
        /// 如果使用Close关闭界面，不存在循环问题（lastpage赋值时判断）
        /// 如果使用sceneManager.Back()，会出现无穷循环问题（uimanager.back()）
        /// 
        /// 解决上诉问题：出现循环时lastPage恢复为原值
        /// </summary>
        public bool IsLoopLastPage()
        {
            // Walks the LastPage links from this form, marking each one; reaching a form already
            // marked means a cycle, and reaching null means none. Any repeat stops the walk, so it
            // always ends.
            vis.Clear();
            vis[this] = true;
            BaseUIForm cur = this;
            do
            {
                cur = cur.LastPage;
                if (cur == null)
                    break;
                if (vis.ContainsKey(cur) && vis[cur])
                    return true;
                vis[cur] = true;

            } while (cur != null);
            return false;
        }

        /// <summary>
        /// Activating first lets GetComponentsInChildren in InitButtons see children that were
        /// inactive.
        /// </summary>
        public virtual void Awake()
        {
            gameObject.SetActiveRecursively(true);
            InitButtons();
            DontDestroyOnLoad(gameObject);
        }
        /// <summary>
        /// Show resets noEffectShow, so the flag has to be set after calling it.
        /// </summary>
        public virtual void ShowNoEffect(params object[] messages)
        {
            Show(messages);
            noEffectShow = true;
        }
        public virtual void Show(params object[] messages)
        {
            noEffectShow = false;
            gameObject.SetActive(true);
            UpdateUI();
            if (showBanner)
            {
                    DoodlePlatform.SetBanner(true);
            }
        }
        public virtual void Close()
        {
            gameObject.SetActive(false);
            
        }
        public virtual void ClickBackKey()
        {
            SingletonScript<UIManager>.Instance.Last();
        }
        public virtual void Freeze()
        {

        }
        public abstract void OnClick(GameObject go);
        public abstract void OnDrag(GameObject go, Vector2 delta);
        public abstract void OnPress(GameObject go, bool pressed);
        public abstract void OnHover(GameObject go, bool isOver);
        public virtual void UpdateUI()
        {
        }
        /// <summary>
        /// Wraps msgName and msgContent in a KeyValuesUpdate and sends it under msgType; listeners
        /// added through ReceiveMessage for that type receive it.
        /// </summary>
        protected void SendMessage(string msgType, string msgName, object msgContent)
        {
            KeyValuesUpdate kv = new KeyValuesUpdate(msgName, msgContent);
            MessageCenter.SendMessage(msgType, kv);
        }
        protected void ReceiveMessage(string messageType, MessageCenter.DelMessageDelivery handler)
        {
            MessageCenter.AddMsgListener(messageType, handler);
        }
        protected void InitButtons()
        {
            // Handlers are added, not replaced, so calling this again would attach each one twice.
            NGUIClick[] btns = gameObject.GetComponentsInChildren<NGUIClick>();
            foreach (NGUIClick btn in btns)
            {
                btn.onOriginClick += new UIEventListener.VoidDelegate(OnClick);
                btn.onDrag += new UIEventListener.VectorDelegate(OnDrag);
                btn.onPress += new UIEventListener.BoolDelegate(OnPress);
                btn.onHover += new UIEventListener.BoolDelegate(OnHover);
            }
        }
        public bool IsClose()
        {
            // active reflects this object's own flag, as set by Show and Close.
            return !gameObject.active;
        }
    }
}
