/*
 * Keeps one instance of each page type, cached by type name in a global or local dictionary
 * according to the page's life, and tracks the current page. Showing a page closes the pages it
 * replaces according to its type and links it back to the previous page, so Last can close it and
 * reopen that page. ClearOnLoading drops local pages and their objects, while global ones stay
 * cached.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;
using Song.Unity.GameObjects;
using yX.Devs;
using DorraTo;
using System;
namespace brinenor.ui
{

    public class SdUIManager : GlobalSingletonScript<SdUIManager> 
    {
        AbsPage _currentPage;
        /// <summary>
        /// The current page
        /// </summary>
        public string currentName;
        public string lastName;
        AbsPage defaultPage;

        Dictionary<string, AbsPage> cacheGlobalPages = new Dictionary<string, AbsPage>();
        Dictionary<string, AbsPage> cacheLocalPages = new Dictionary<string, AbsPage>();

        /// <summary>
        /// Also mirrors the page's prefab name and its LastPage's prefab name into currentName and
        /// lastName, writing "null" when either is missing.
        /// </summary>
        public AbsPage CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                _currentPage = value;
                if (value == null)
                {
                    currentName = "null";
                }
                else
                {
                    currentName = _currentPage.prefabName;
                }
                if (value == null || value.LastPage == null)
                {
                    lastName = "null";
                }
                else
                {
                    lastName = value.LastPage.prefabName;
                }
            }
        }

        public void SetDefaultPage(AbsPage page)
        {
            defaultPage = page;
        }

        public T Show<T>(params object[] parms) where T : AbsPage, new()
        {
            return ForceShow<T>(false, parms);
        }

        public T ForceShow<T>(bool forceShow = false, params object[] parms) where T : AbsPage, new()
        {
            AbsPage newPage = GetPage<T>();
            // Unless forced, showing the page that is already current does nothing and returns it.
            if (newPage == CurrentPage && !forceShow)
                return newPage as T;

            switch (newPage.pageType)
            {
                case PageType.FullScreen:
                    {
                        // Closes and pops every dialog on the current page, then closes the
                        // full-screen page beneath without popping it, so it becomes the new
                        // page's LastPage. With dialog D over page F, showing page G closes D and
                        // F and sets G.LastPage = F.
                        while (CurrentPage != null && CurrentPage.pageType == PageType.Dialogue)
                        {
                            CurrentPage.Close();
                            CurrentPage = CurrentPage.LastPage;
                        }
                        if (CurrentPage != null && CurrentPage.pageType == PageType.FullScreen)
                        {
                            CurrentPage.Close();
                        }
                    }
                    break;
                case PageType.Dialogue:
                    {
                        // The replaced dialog stays as the new dialog's LastPage, so Last reopens
                        // it.
                        if (CurrentPage != null && CurrentPage.pageType == PageType.Dialogue)
                        {
                            CurrentPage.Close();
                        }
                    }
                    break;
                case PageType.Anchor:
                    {
                    }
                    break;
            }

            // Anchor pages never become current or join the back chain.
            if (newPage.pageType != PageType.Anchor)
            {
                newPage.LastPage = CurrentPage;
                CurrentPage = newPage;
            }

            newPage.Show(parms);

            return newPage as T;
        }

        /// <summary>
        /// When neither cache has the page, new T() builds it and its prefab through the AbsPage
        /// constructor. The page is then stored in the cache matching its life.
        /// </summary>
        public T GetPage<T>() where T : AbsPage, new()
        {
            AbsPage page;
            string name = typeof(T).ToString();

            cacheGlobalPages.TryGetValue(name, out page);
            if (page == null)
            {
                cacheLocalPages.TryGetValue(name, out page);
            } 

            if (page == null)
            {
                page = new T();
            }
            if (page.life == UILife.GLOBAL)
            {
                cacheGlobalPages[name] = page;
            }
            else
            {
                cacheLocalPages[name] = page;
            }

            return page as T;
        }

        void Close<T>() where T : AbsPage, new()
        {
            AbsPage page = GetPage<T>();

            if (page != null)
            {
                page.Close();
            }
        }

        /// <summary>
        /// Does nothing at the start of the chain. Otherwise it closes the current page and shows
        /// its LastPage again without parameters.
        /// </summary>
        public void Last()
        {
            if (CurrentPage != null && CurrentPage.LastPage != null)
            {
                CurrentPage.Close();

                CurrentPage = CurrentPage.LastPage;
                if (CurrentPage != null)
                {
                    CurrentPage.Show();
                }
            }
        }

        public void ClearOnLoading()
        {
            CloseAll();

            // Destroying local objects and emptying the local cache makes the next GetPage build
            // fresh local pages; global pages are only closed.
            List<string> localNames = new List<string>(cacheLocalPages.Keys);
            for (int i = 0; i < localNames.Count; i++)
            {
                Destroy(cacheLocalPages[localNames[i]].GameObject);
            }

            cacheLocalPages.Clear();
            CurrentPage = null;
        }


        public void CloseAll()
        {
            List<string> names = new List<string>(cacheGlobalPages.Keys);
            for (int i = 0; i < names.Count; i++)
            {
                cacheGlobalPages[names[i]].Close();
            }

            names = new List<string>(cacheLocalPages.Keys);
            for (int i = 0; i < names.Count; i++)
            {
                cacheLocalPages[names[i]].Close();
            }

            CurrentPage = null;
        }



        public class CallbackWrapper
        {
            private System.Action action;
            public CallbackWrapper(System.Action action)
            {
                this.action = action;
            }
            /// <summary>
            /// 执行
            /// </summary>
            public void Exceute()
            {
                // Throws NullReferenceException if constructed with a null action.
                action();
            }
        }
    }
}
