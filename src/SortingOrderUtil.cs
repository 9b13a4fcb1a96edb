using UnityEngine;

public class SortingOrderUtil : MonoBehaviour {
	
	public int sortingOrder;
	
	
	/// <summary>
	/// Applied once in Awake; changing sortingOrder later has no effect on the renderer.
	/// </summary>
	void Awake()
	{
		this.renderer.sortingOrder = this.sortingOrder;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
