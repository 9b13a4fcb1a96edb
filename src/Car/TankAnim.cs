/*
 * Flipbook animation: whenever acc.Update() returns true, idx advances modulo frames.Length and
 * only that Renderer stays enabled.
 */
using UnityEngine;

namespace Car{
public class TankAnim : MonoBehaviour
{
	public int fps = 30;
	public Renderer[] frames;

	int idx;
	TimeAcc acc;

	void Start()
	{
		acc = new TimeAcc(1f/fps, false);
		idx = 0;
		SetIndex(0);
	}

	void Update()
	{
		if(acc.Update()){
			idx = (idx+1)%frames.Length;
			SetIndex(idx);
		}
	}

	public void SetIndex(int idx)
	{
		for(int i=0;i<frames.Length;i++){
			frames[i].enabled = idx==i;
		}
	}
}
}
