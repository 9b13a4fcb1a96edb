/*
 * Keeps one instance of each UI form and a back chain between them. Forms load lazily from the
 * prefab paths in DicFormPaths, are parented under a layer chosen by their class, and are cached
 * in two dictionaries. Show takes a form from the cache or loads it, then closes or backs out of
 * the current forms according to the new form's type. It then links the form into the chain
 * through LastPage and CurrentPage; Last walks one step back, and Close or CloseAll clear the
 * links. Awake builds the root, finds its layers and only then calls the subclass Init.
 */
using System.Collections.Generic;
using Game;
using Song.Debug;
using Song.Unity.GameObjects;
using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace Song.Unity.UI
{
    /// <summary>
    /// 教室：默认的页面， 下滑返回上个页面
    /// 注：任何界面基本上都可以通过 Show() Close() 来做到后退功能
    /// </summary>
    public abstract class UIManager : SingletonScript<UIManager>
    {
        public static bool popAnim = true;  //界面弹出动画开关（总开关）
        //保存所有UI窗体的路径
        protected Dictionary<string, string> DicFormPaths = new Dictionary<string, string>();
        //保存所有实例化的UI窗体
        protected Dictionary<string, BaseUIForm> allUIFormsOfName = new Dictionary<string, BaseUIForm>();
        /// <summary>
        /// Keyed by the form's class name (GetType().Name), while allUIFormsOfName is keyed by the
        /// name the form was requested under; LoadUIForm fills both together.
        /// </summary>
        protected Dictionary<string, BaseUIForm> allUIFormsOfType = new Dictionary<string, BaseUIForm>();
        protected UnityEngine.Transform UIFormRoot;//UI根节点 其子节点包括（UINormal, UIFixed, UIPopUp, UIScripts, UIEffect）
        protected UnityEngine.Transform UINormal;//CanvasNormal
        protected UnityEngine.Transform UIFixed;//CanvasFixed
        protected UnityEngine.Transform UIPopUp;//CanvasPopUp
        protected UnityEngine.Transform UIScripts;//CanvasNormal，里面是显示的东西都是脚本，专门用来存在挂载的
        protected UnityEngine.Transform TopCamera;
        /// <summary>
        /// Set in InitUIFormRoot from the child named "Camera" under the instanced UI Root prefab.
        /// </summary>
        public Camera uiCamera;//相机
        /// <summary>
        /// currentName and lastName are only written by the CurrentPage setter and hold the string
        /// "null" when there is no form.
        /// </summary>
        public string currentName;
        public string lastName;
        [UnityEngine.SerializeField]
        private BaseUIForm _currentPage;
        /// <summary>
        /// 当前界面
        /// </summary>
        public BaseUIForm CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                // Every assignment refreshes both names, so code that sets _currentPage directly
                // leaves them stale.
                _currentPage = value;
                if (value == null)
                {
                    currentName = "null";
                }
                else
                {
                    currentName = _currentPage.name;
                }

                // The null check comes first so that value.LastPage is never read on a null value;
                // a page with no predecessor also gives lastName "null".
                if (value == null || value.LastPage == null)
                {
                    lastName = "null";
                }
                else
                {
                    lastName = value.LastPage.name;
                }
            }
        }

        protected UIManager() { }

        public override void Awake()
        {
            // InitUIFormRoot runs before the tag lookup, so the instanced UI Root is in the scene
            // when FindGameObjectWithTag searches for "UIRoot".
            base.Awake();
            InitUIFormRoot();
            /*
            CanvasFixed  固定界面     关于 TopCamera 页面类型的说明：
            CanvasNormal 普通界面     此类型界面 不会被背包item 等遮罩一类东西遮挡， 只会遮挡其他类型的界面
            CanvasPopup  弹窗界面
             */
            UIFormRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
            // Layers are found by child name under the tagged root; TopCamera is looked up here
            // but is not passed to DontDestroyOnLoad below.
            UINormal = UnityHelper.FindTheChildNode(UIFormRoot.gameObject, "Normal");
            UIFixed = UnityHelper.FindTheChildNode(UIFormRoot.gameObject, "Fixed");
            UIPopUp = UnityHelper.FindTheChildNode(UIFormRoot.gameObject, "PopUp");
            UIScripts = UnityHelper.FindTheChildNode(UIFormRoot.gameObject, "_ScriptMgr");
            TopCamera = UnityHelper.FindTheChildNode(UIFormRoot.gameObject, "TopCamera");
            //设置为切换场景的时候不销毁
            DontDestroyOnLoad(UIFormRoot);
            DontDestroyOnLoad(UINormal);
            DontDestroyOnLoad(UIFixed);
            DontDestroyOnLoad(UIPopUp);
            DontDestroyOnLoad(UIScripts);
            // Init runs last, so the subclass sees every layer transform already assigned.
            Init();
        }

        /// <summary>
        /// Input is re-enabled each time the application regains focus; losing focus does nothing
        /// here.
        /// </summary>
        void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
            {
                DoodlePlatform.EnableInput(true);
            }
        }

        /// <summary>
        /// Subclass hook called at the end of Awake.
        /// </summary>
        public abstract void Init();
        public abstract void PreLoadUI();

        /// <summary>
        /// 初始化UI根对象
        /// </summary>
        protected void InitUIFormRoot()
        {
            // The root comes from the object pool, and its "(Clone)" suffix is stripped so that
            // later lookups by name still match.
            var root = ObjectPoolMgr.Instance.LoadGo("Prefabs/UIPrefab/UI Root");
            this.uiCamera = root.FindChildRecursive("Camera").GetComponent<Camera>();
            root.name = root.name.Replace("(Clone)", string.Empty);
            GameObject.DontDestroyOnLoad(root);
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        /// <typeparam name="T">UI类，需继承父类 BaseUIForm </typeparam>
        /// <param name="name">类名(页面名)</param>
        /// <param name="messages">传递的消息</param>
        /// <returns>显示的UI</returns>
        public T Show<T>(string name, params object[] messages) where T : BaseUIForm
        {
            // If the form is not a T, the cast gives null even though the form has already been
            // shown and linked into the chain.
            var form = Show(name, messages);
            return form as T;
        }

        /// <summary>
        /// 显示UI (常规调用方式)
        /// 特殊调用方式需调用 Show<T>()
        /// </summary>
        /// <param name="uiFormName">UI类名</param>
        /// <param name="messages">传递的消息</param>
        /// <returns>显示的UI</returns>
        public BaseUIForm Show(string uiFormName, params object[] messages)
        {
            // Example: current is Dialogue D whose LastPage is Page P, and Page Q is shown. The
            // loop closes D and moves to P, P is then closed, Q.LastPage becomes P and CurrentPage
            // becomes Q, so going back from Q returns to P.
            BaseUIForm _baseUiForm = GetPage(uiFormName);//始终保留 1个ui只保留 1个实例

            if (_baseUiForm == null)
                _baseUiForm = LoadUIForm(uiFormName);//如果字典里没有，就创建新的

            if (_baseUiForm == null)
            {
                UnityEngine.Debug.LogError(uiFormName + " 不存在这个UI");
                return null;
            }

            //根据当前UI(_baseUIForm)的窗体类型， 做不同的逻辑处理
            switch (_baseUiForm.Type.formType)
            {
                case UIFormType.Page:
                    //当前界面 是 Dialogue 类型的界面，先关闭当前界面
                    while (CurrentPage != null && CurrentPage.FormType == UIFormType.Dialogue) { CurrentPage.Close(); CurrentPage = CurrentPage.LastPage; }
                    //当前窗体是页面窗体，关闭当前界面（不入栈）
                    if (CurrentPage != null && CurrentPage.FormType == UIFormType.Page)
                        CurrentPage.Close();
                    break;
                // A Dialogue also pops any open dialogues, but a full-screen page underneath only
                // gets OnBack instead of Close, and it stays as the new dialogue's LastPage.
                case UIFormType.Dialogue:
                    //当前界面 是 Dialogue 类型的界面，先关闭当前界面
                    while (CurrentPage != null && CurrentPage.FormType == UIFormType.Dialogue) { CurrentPage.Close(); CurrentPage = CurrentPage.LastPage; }
                    //当前界面 是 Page 类型的子类，调用 OnBack() 方法
                    if (CurrentPage != null && CurrentPage.FormType == UIFormType.Page && CurrentPage is FullScreenUIForm)
                        ((FullScreenUIForm)CurrentPage).OnBack();
                    break;
                // Fixed and TopCamera forms close nothing and are not linked into the chain.
                case UIFormType.Fixed:
                    break;
                case UIFormType.TopCamera:
                    break;
            }

            //把当前窗体 设为栈顶窗体
            if (_baseUiForm.FormType != UIFormType.Fixed && _baseUiForm.FormType != UIFormType.TopCamera)
            {
                // LastPage is set before CurrentPage changes, so it captures the form that was
                // current after the closing steps above.
                _baseUiForm.LastPage = CurrentPage;
                CurrentPage = _baseUiForm;
            }
            //在显示界面的时候，将属于界面显示的东西缓存起来，方便关闭
            _baseUiForm.Show(messages);
            return _baseUiForm;
        }

        /// <summary>
        /// 不影响底部界面的Show
        /// </summary>
        public void ShowNoSideEffect(string name, params object[] messages)
        {
            // Only a form that is already cached is shown; GetPage(string) never loads, and the
            // chain is left as it is.
            BaseUIForm _baseUIForm = GetPage(name);
            if (_baseUIForm)
            {
                _baseUIForm.ShowNoEffect(messages);
            }
        }

        /// <summary>
        /// 关闭窗体（调用具体窗体脚本的关闭方法，供外部调用）
        /// </summary>
        public void Close(string name)
        {
            // Clearing LastPage stops Last from reaching back through this form; CurrentPage is
            // not changed here.
            BaseUIForm _baseUiForm = GetPage(name);
            if (_baseUiForm)
            {
                _baseUiForm.Close();
                _baseUiForm.LastPage = null; //清除跳转链
            }
        }

        /// <summary>
        /// Looks up by class name and, on a miss, loads using the class name as the form name, so
        /// DicFormPaths needs an entry keyed by that class name.
        /// </summary>
        public T GetPage<T>() where T : BaseUIForm
        {
            BaseUIForm _baseUiForm = null;
            allUIFormsOfType.TryGetValue(typeof(T).Name, out _baseUiForm);

            if (!_baseUiForm)//字典里没有实例
                _baseUiForm = LoadUIForm(typeof(T).Name);//创建

            if (!_baseUiForm)
                return null;

            return _baseUiForm as T;
        }

        /// <summary>
        /// Cache lookup only; returns null for a form that has not been loaded yet.
        /// </summary>
        public BaseUIForm GetPage(string name)
        {
            BaseUIForm _baseUiForm = null;
            allUIFormsOfName.TryGetValue(name, out _baseUiForm);
            return _baseUiForm;
        }

        /// <summary>
        /// 加载UI窗体（载入窗体，，根据指定的窗体类别，将其插入到对应的节目）
        /// </summary>
        /// <param name="uiFormName">窗体名字</param>
        protected BaseUIForm LoadUIForm(string uiFormName)
        {
            BaseUIForm _baseUiForm = null;
            allUIFormsOfName.TryGetValue(uiFormName, out _baseUiForm);

            // A cached form is returned as is, which keeps at most one instance per form name.
            if (_baseUiForm != null)
                return _baseUiForm;

            //path= "prefab/UI/xxx界面"
            string path = null;
            GameObject uiPre = null;
            // With no path for the name, uiPre stays null and the method falls through to the two
            // logs and returns null.
            DicFormPaths.TryGetValue(uiFormName, out path);

            //根据UI窗体的名称， 加载预设克隆体  path = “prefab/UI/窗体名称”
            if (!string.IsNullOrEmpty(path))
            {
                uiPre = ObjectPoolMgr.Instance.LoadGo(path);
                uiPre.name = uiPre.name.Replace("(Clone)", string.Empty);
            }

            //把加载的UI放到根节点
            if (UIFormRoot != null && uiPre != null)
            {
                //得到克隆体   克隆的预设对象
                _baseUiForm = uiPre.GetComponent<BaseUIForm>();//找到UI窗体类型  并把他加入到指定的节点
                if (_baseUiForm == null)
                {
                    Debuger.Log(("baseUiForm==null! 请先确认窗体预设对象上是否加载了baseUIForm的子脚本！参数uiFormName=" + uiFormName));
                    return null;
                }

                //根据ui的类型， 做不同的初始化
                if (_baseUiForm is FullScreenUIForm)//加载到界面所有子窗体的父节点下
                    uiPre.transform.SetParent(UINormal, false);
                else if (_baseUiForm is FixedUIForm)
                    uiPre.transform.SetParent(UIFixed, false);
                else if (_baseUiForm is PopUpUIForm)
                    uiPre.transform.SetParent(UIPopUp, false);
                else if (_baseUiForm is TopCameraUIForm)
                    uiPre.transform.SetParent(TopCamera, false);

                // Loaded forms start inactive and only appear when their own Show runs.
                uiPre.SetActive(false);//把所有实例化的 UI预设设为不激活
                //把窗体加入 UI窗体 List
                try { allUIFormsOfName.Add(uiFormName, _baseUiForm); } catch (System.Exception ex) { UnityEngine.Debug.Log("allUIFormsOfName: " + _baseUiForm.GetType().Name); UnityEngine.Debug.LogError(ex.StackTrace); }
                try { allUIFormsOfType.Add(_baseUiForm.GetType().Name, _baseUiForm); } catch (System.Exception ex) { UnityEngine.Debug.Log("allUIFormsOfType: " + _baseUiForm.GetType().Name); UnityEngine.Debug.LogError(ex.StackTrace); }
                return _baseUiForm;
            }
            else
            {
                Debuger.Log(("UIFormRoot==null 或者 goCloneUIPrefabs==null! 请检查参数uiFormName=" + uiFormName));
            }

            // Reached only when the root or the prefab is missing, so that case writes both
            // messages.
            Debuger.Log(("出现不可预估的错误，请检查参数uiFormName=" + uiFormName));
            return null;
        }

        /// <summary>
        /// 后退（上一个UI窗体）
        /// </summary>
        public void Last()
        {
            //判断“当前的页面”是否有上一个窗体
            if (CurrentPage != null && CurrentPage.LastPage != null)
            {
                //关闭当前的页面
                CurrentPage.Close();
                //回退当前界面为上一个
                CurrentPage = CurrentPage.LastPage;
                //显示上一个窗体的界面，但是上一个窗体中的LastPage就没有被赋值了
                if (CurrentPage != null)
                    CurrentPage.Show();
            }
        }

        /// <summary>
        /// 关闭所有窗体
        /// </summary>
        public void CloseAll()
        {
            // The click freeze in GlobalData is released before any form closes.
            GlobalData.Instance.frozeClick = false;

            // Close only clears each form's LastPage and does not add or remove keys, so
            // enumerating the keys here is not disturbed.
            foreach (var name in this.allUIFormsOfName.Keys)
            {
                Close(name);
            }

            //把当前的界面 设置为null
            CurrentPage = null;
        }

        /// <summary>
        /// 点击返回按钮， 触发当前界面的返回事件
        /// </summary>
        public void ClickBackKey()
        {
            // With no current form the back key does nothing.
            if (this.CurrentPage != null)
                this.CurrentPage.ClickBackKey();
        }
    }

    /// <summary>
    /// UI窗体的类型
    /// 1，普通，
    /// 2，固定
    /// 3，弹出
    /// 4，全屏
    /// </summary>
    public class UIType
    {
        ///是否清空“栈集合”中得数据
        public bool IsClearStack = false;
        /// <summary>
        /// UI窗体（位置）类型
        /// </summary>
        public UIFormType formType = UIFormType.Page;
        /// <summary>
        /// UI窗体的显示类型
        /// </summary>
        public UIFormShowType showType = UIFormShowType.Normal;
    }
}
