/*
 * Lays out one preview object for each tail config in a row under tailsTran, and moves skinCamera
 * along that row to show one at a time. The configs are sorted first, and the tail at sorted index
 * i sits at local x = i * 10. ShowSkin, NextSkin and PreSkin all rely on that spacing. Start loads
 * the skins and fetches TailAnimation, so Enable, Disable and ActiveSkins depend on Start having
 * run. ShowTail turns a tail id into its sorted index and recolors the tails' line renderers the
 * first time it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using Song.Unity.GameObjects;
using UI;
using DG.Tweening;
using jalriNor.Excel;

public class TailSkinManager : Song.Unity.SingletonScript<TailSkinManager>
{
	public Transform tailsTran;
	public Camera skinCamera;

	List<TailConfig> tailConfigs = new List<TailConfig>();
	List<GameObject> tails = new List<GameObject>();

	private TailAnimation tailAnimation;
	private bool isInitColor;


	void Start()
	{
		LoadTailSkins();
		tailAnimation = GetComponent<TailAnimation>();
	}

	public void LoadTailSkins()
	{
		tailConfigs = GameModel.Instance.model.SelectAll<TailConfig>();
		// Unlocked tails come before locked ones, and ties are ordered by ascending sort. Example:
		// an unlocked tail with sort 5 comes before a locked one with sort 1.
		tailConfigs.Sort((TailConfig tail1, TailConfig tail2) => {
			if(!tail1.unlock && tail2.unlock) return 1;
			else if(tail1.unlock && !tail2.unlock) return -1;
			else return tail1.sort - tail2.sort;
		});
		
		// Objects from an earlier load go back to the pool before the row is rebuilt, so calling
		// this again does not add duplicates.
		for (int i = 0; i < tails.Count; i++)
		{
            ObjectPoolMgr.Instance.ReleaseObj(tails[i]);
		}
		tails.Clear();
		
		for (int i = 0; i < tailConfigs.Count; i++)
		{
            GameObject tail = ObjectPoolMgr.Instance.GetObj(tailConfigs[i].uiPath);
            GameObjectHelper.SetLayer(tail.transform, "tail", true);
			tail.transform.SetParent(tailsTran);
            // The 10-unit spacing must match the camera steps in NextSkin, PreSkin and ShowSkin.
            tail.transform.localPosition = new Vector3(i * 10, 0, 0);

            tail.transform.localRotation = Quaternion.identity;
            tail.transform.localScale = Vector3.one;
			tails.Add(tail);
		}
	}

    public void ActiveSkins()
    {
        skinCamera.enabled = true;
        tailAnimation.enabled = true;
        GameObjectHelper.SetActive(tailsTran, true);
    }

    public void HideSkins()
    {
        skinCamera.enabled = false;
    }

	public void Enable()
	{

		tailAnimation.enabled = true;
		GameObjectHelper.SetActive(tailsTran, true);
	}

	public void Disable()
	{
        skinCamera.enabled = false;
		tailAnimation.enabled = false;
		GameObjectHelper.SetActive(tailsTran, false);
	}

	public void NextSkin()
	{
         // Translate uses the camera's own axes by default, so this moves one slot only while the
         // camera is unrotated relative to the row.
         skinCamera.transform.Translate(10,0,0);
	}

	public void PreSkin()
	{
        skinCamera.transform.Translate(-10,0,0);
	}

    public void ShowSkin(int index, bool isSmallSize = false)
    {
        skinCamera.transform.localPosition = new Vector3(index * 10, 0, 0);
        // SetSize sets the same field of view again and also adjusts the height.
        skinCamera.fieldOfView = isSmallSize ? 80 : 60;
        SetSize(isSmallSize);
    }

    public void SetSize(bool isSmall)
    {
        Vector3 pos = skinCamera.transform.localPosition;
        if(isSmall)
        {
            skinCamera.fieldOfView = 80;
            // Small mode lowers the camera by 0.8 and widens the view to 80 degrees.
            pos.y = -0.8f;

        }
        else
        {
            skinCamera.fieldOfView = 60;
            pos.y = 0;
        }

        skinCamera.transform.localPosition = pos;
    }

    public void ShowTail(string id, bool isLightColor, bool isSmallSize = false)
    {
        // An id that matches no config falls back to index 0, the first tail in sorted order.
        int index = 0;
        for (int i = 0; i < tailConfigs.Count; i++)
        {
            if (tailConfigs[i].id == id)
            {
                index = i;
                break;
            }
        }
        ShowSkin(index, isSmallSize);
        // Colors are computed only on the first ShowTail call, using that call's isLightColor.
        // This class never clears the flag.
        if (!isInitColor)
        {
            isInitColor = true;
            for (int i = 0; i < tails.Count; i++)
            {
                UITailColor uiColor = tails[i].GetComponentInChildren<UITailColor>();
                LineRenderer line = tails[i].GetComponentInChildren<LineRenderer>();
                Color tailColor = ThemeColorConfig.Instance.GetTailColorStart(uiColor.color, isLightColor);
                Color tailColorEnd = ThemeColorConfig.Instance.GetTailColorEnd(uiColor.color, isLightColor);
                line.SetColors(tailColor, tailColorEnd);
            }
        }
        
    }

    /// <summary>
    /// Returns the camera to slot 0 at height 0. The field of view stays as it was.
    /// </summary>
    public void Reset()
    {
        skinCamera.transform.localPosition = Vector3.zero;
    }

}
