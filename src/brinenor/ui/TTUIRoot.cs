/*
 * Builds and holds two NGUI roots, a main one and a background one, each created on first access
 * and kept across scene loads. Each root gets its own orthographic UI camera and three child
 * transforms, fixedRoot, normalRoot and popupRoot, that pages attach to. The main camera's depth
 * of 10 is above the background's 2, so main UI draws over background UI.
 */
using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace brinenor.ui
{
    public class TTUIRoot : MonoBehaviour
    {
        private static TTUIRoot mInstance;
        private static TTUIRoot mBgInstance;

        public Transform root;
        public Transform fixedRoot;
        public Transform normalRoot;
        public Transform popupRoot;
        public Camera uiCamera;

        public static TTUIRoot BgInstance
        {
            get
            {
                if (mBgInstance == null)
                {
                mBgInstance= InitRoot("Bg", 2, new Vector3(100, 100, 0));
                }


                return mBgInstance;
            }
        }

        public static TTUIRoot Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = InitRoot("UI Root", 10, new Vector3(-10, 0, 0));
                }

                return mInstance;
            }

        }


        /// <summary>
        /// Reuses a scene object of the given name and its components when present, adding whatever
        /// is missing. The camera settings and three new sub-panels are applied on every call.
        /// </summary>
        private static TTUIRoot InitRoot(string rootName,int depth, Vector3 position,bool enableUICamera = true)
        {
            GameObject root = GameObject.Find(rootName);
            if (root == null)
            {
                root = new GameObject(rootName);
            }

            root.transform.position = position;
            DontDestroyOnLoad(root);
            root.layer = LayerMask.NameToLayer("UI");

            TTUIRoot uiRoot = root.GetComponent<TTUIRoot>();
            if (uiRoot == null)
            {
                uiRoot = root.AddComponent<TTUIRoot>();
            }
            uiRoot.root = root.transform;

            UIRoot nRoot = root.GetComponent<UIRoot>();
            if(nRoot == null)
            {
                nRoot = root.AddComponent<UIRoot>();
            }
            // FixedSizeOnMobiles scales to the 800 manual height on mobile platforms. The minimum
            // and maximum heights bound pixel-perfect scaling elsewhere.
            nRoot.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
            nRoot.manualHeight = 800;
            nRoot.minimumHeight = 320;
            nRoot.maximumHeight = 1600;

            Transform cameraTransform = root.transform.FindChild("Camera");
            GameObject cameraObj;
            if (cameraTransform == null)
            {
                cameraObj = new GameObject("Camera");
            }
            else
            {
                cameraObj = cameraTransform.gameObject;
            }
            DontDestroyOnLoad(cameraObj);
            cameraObj.layer = LayerMask.NameToLayer("UI");
            cameraObj.transform.parent = root.transform;
            cameraObj.transform.localPosition = Vector3.zero;
            cameraObj.transform.localScale = Vector3.one;
            cameraObj.transform.rotation = Quaternion.identity;

            Camera uiCamera = cameraObj.GetComponent<Camera>();
            if (uiCamera == null)
            {
                uiCamera = cameraObj.AddComponent<Camera>();
            }
            uiCamera.orthographicSize = 1f;
            // Clearing only depth lets lower-depth cameras' images show through, and the mask
            // limits this camera to the UI layer.
            uiCamera.clearFlags = CameraClearFlags.Depth;
            uiCamera.orthographic = true;
            uiCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
            // A near plane of −10 and a far plane of 10 take in UI both in front of and behind the
            // camera.
            uiCamera.nearClipPlane = -10f;
            uiCamera.farClipPlane = 10f;
            uiCamera.depth = depth;
            uiRoot.uiCamera = uiCamera;

            // UICamera, NGUI's input handler, is added only when absent and enableUICamera is
            // true, which both roots leave at its default.
            if (cameraObj.GetComponent<UICamera>() == null)
            {
                if (enableUICamera)
                {
                    cameraObj.AddComponent<UICamera>();
                }
                
            }

            // The sub-panels hang under the camera, so uiRoot.uiCamera must be set before
            // CreateSubPanelForRoot runs.
            GameObject fixedRootObj = CreateSubPanelForRoot(uiRoot);
            fixedRootObj.name = "FixedRoot";
            uiRoot.fixedRoot = fixedRootObj.transform;
            GameObject normalObj = CreateSubPanelForRoot(uiRoot);
            normalObj.name = "NormalRoot";
            uiRoot.normalRoot = normalObj.transform;
            GameObject popupObj = CreateSubPanelForRoot(uiRoot);
            popupObj.name = "PopupRoot";
            uiRoot.popupRoot = popupObj.transform;
            uiRoot.gameObject.AddComponent<AudioSource>();


            return uiRoot;
        }

        /// <summary>
        /// Builds a camera one depth above uiCamera with the same projection, clip planes and
        /// viewport, clearing only depth, and parents it under uiCamera.
        /// </summary>
        private static void CreateEffectCamera(Camera uiCamera)
        {
            GameObject effectObj = new GameObject("EffectCamera");
            Camera camera = effectObj.AddComponent<Camera>();
            camera.depth = uiCamera.depth + 1;
            camera.orthographic = uiCamera.orthographic;
            camera.orthographicSize = uiCamera.orthographicSize;
            camera.rect = uiCamera.rect;
            camera.farClipPlane = uiCamera.farClipPlane;
            camera.nearClipPlane = uiCamera.nearClipPlane;
            camera.clearFlags = CameraClearFlags.Depth;
            camera.transform.parent = uiCamera.transform;
            camera.transform.ZeroLocalPosRot();
        }

        private static GameObject CreateSubPanelForRoot(TTUIRoot root)
        {
            GameObject go = new GameObject("Root");
            DontDestroyOnLoad(go);
            go.layer = LayerMask.NameToLayer("UI");
            go.transform.parent = root.uiCamera.transform;
            go.transform.localScale = Vector3.one; 
            return go;
        }

        /// <summary>
        /// Only the main root clears the main instance, so destroying the background root leaves
        /// the main one in use.
        /// </summary>
        private void OnDestroy()
        {
            if (mInstance == this)
                mInstance = null;
        }
    }
}
