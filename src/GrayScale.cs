/*
 * Every frame, in edit mode as well, pushes grayScaleValue into the "_GrayScale" float of the
 * Image's material on the same object.
 */
using UnityEngine;
using LanvaTia.App.Core.AssetManagement;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GrayScale : MonoBehaviour {

	public float grayScaleValue = 0;
	Material material = null;
	int propertyID;

	void OnEnable()
	{
		// OnEnable and Start both fetch the material and property id, then call Update so the
		// value applies at once.
		material = GetComponent<Image>().material;
		propertyID = Shader.PropertyToID("_GrayScale");
		Update();
	}

	// Use this for initialization
	void Start () {
		material = GetComponent<Image>().material;
		propertyID = Shader.PropertyToID("_GrayScale");
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		material.SetFloat(propertyID, grayScaleValue);
	}
}
