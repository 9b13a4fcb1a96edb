/*
 * Renders a camera's image through a grayscale shader, passing grayScaleAmount to the shader each
 * frame and keeping it within 0 to 1. The material is built from CustomShader on first render and
 * destroyed when the component is disabled. Start turns the component off when image effects or
 * the shader are unavailable.
 */
using UnityEngine;

namespace DorraTo.ScreenEffect
{
    public class GrayScale : MonoBehaviour
    {
        public Shader CustomShader;
        private Material CustomMaterial;
        
       
        /// <summary>
        /// Creates the material on first use, so a material destroyed in OnDisable is built again
        /// the next time it is needed. HideAndDontSave keeps it out of the hierarchy and out of
        /// saved scenes.
        /// </summary>
        Material material
        {
            get
            {
               if(CustomMaterial==null)
               {
                   CustomMaterial = new Material(CustomShader);
                   CustomMaterial.hideFlags = HideFlags.HideAndDontSave;                   
               }
               return CustomMaterial;
            }
        }
        
        
        
        public float grayScaleAmount = 1.0f;

        
        void Start ()
        {          
            
            if(!SystemInfo.supportsImageEffects)
            {
                 enabled = false;
                 return;
            }
            if(CustomShader == null || !CustomShader.isSupported)
            {
			    enabled = false;
            }           
            
        }


        
        void OnDisable() {
            if( CustomMaterial ) {
                DestroyImmediate( CustomMaterial );
            }
        }
        
        
        void OnRenderImage (RenderTexture srcTexture, RenderTexture dstTexture)
        {
            if(CustomShader != null)
            {
                material.SetFloat("_GrayAmount", grayScaleAmount);
                Graphics.Blit(srcTexture, dstTexture, material);
            }
            else
            {
                Graphics.Blit(srcTexture, dstTexture);
            }
        }
        
        
        void Update()
        {
            // Update runs before rendering in the same frame, so an inspector value of 1.5 reaches
            // the shader as 1.
            grayScaleAmount = Mathf.Clamp (grayScaleAmount, 0.0f, 1.0f);
        }
    }
}
