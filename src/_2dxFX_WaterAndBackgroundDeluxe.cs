/*
 * Puts the 2DxFX WaterAndBackgroundDeluxe shader on this object's Renderer, in edit mode too, and
 * feeds it the inspector values. OnEnable assigns either ForceMaterial or a freshly made temp
 * material with that shader, and keeps a Sprites/Default material. Update swaps between the two
 * when ForceMaterial is set or cleared, using ShaderChange to remember which is applied. While
 * ActiveChange is on, Update then pushes the five floats to the shared material each frame.
 * OnDisable and OnDestroy put the default material back.
 */
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu("2DxFX/Standard/WaterAndBackgroundDeluxe")]
[System.Serializable]
public class _2dxFX_WaterAndBackgroundDeluxe: MonoBehaviour 
{
    [HideInInspector]
    public Material ForceMaterial;
    /// <summary>
    /// 0 means the temp material is in use or ForceMaterial still has to be applied; 1 means
    /// ForceMaterial is on the renderer.
    /// </summary>
    [HideInInspector]
    public int ShaderChange;

    Material tempMaterial;
    [HideInInspector]
    public bool ActiveChange = true;
    Material defaultMaterial;

    string shader = "2DxFX/Standard/WaterAndBackgroundDeluxe";

    [HideInInspector]
    [Range(0.0f,1.0f)]
    public float _Alpha = 1.0f;

    [HideInInspector]
    [Range(0.0f,4.0f)]
    public float Heat = 1;
    [HideInInspector]
    [Range (0.0f, 4.0f)]
    public float Speed = 1;
    [HideInInspector]
    [Range(0.0f,1.0f)]
    public float EValue = 1;
    [HideInInspector]
    [Range(-4.0f,4.0f)]
    public float Light = 3;

    void Start () 
    {
	    // Reset so that the first Update applies ForceMaterial again if one is set.
	    ShaderChange=0;
    }
    public void CallUpdate()
    {
        Update();
    }

    void Update()
    {
        if (ShaderChange == 0 && ForceMaterial != null)
        {
            ShaderChange = 1;
			if(tempMaterial!=null)
			{
				DestroyImmediate(tempMaterial);
			}
				GetComponent<Renderer>().sharedMaterial = ForceMaterial;
			    ForceMaterial.hideFlags = HideFlags.None;
			
			ForceMaterial.shader = Shader.Find(shader);			 
        }
        if (ForceMaterial == null && ShaderChange == 1)
        {
			if(tempMaterial!=null)
			{
				DestroyImmediate(tempMaterial);
			}
            tempMaterial = new Material(Shader.Find(shader));
			tempMaterial.hideFlags = HideFlags.None;
				GetComponent<Renderer>().sharedMaterial = tempMaterial;
				ShaderChange = 0;

        }
        if(ActiveChange == true)
        {
		    // Sent inverted: an inspector value of 1 becomes 0 in the shader, and 0.3 becomes 0.7.
		    GetComponent<Renderer>().sharedMaterial.SetFloat("_Alpha", (1.0f-_Alpha));						
		    GetComponent<Renderer>().sharedMaterial.SetFloat("_Distortion", Heat);		
            GetComponent<Renderer>().sharedMaterial.SetFloat("_Speed", Speed);        
            GetComponent<Renderer>().sharedMaterial.SetFloat("EValue", EValue);              
		    GetComponent<Renderer>().sharedMaterial.SetFloat("Light", Light);
        }
	}

	void OnDestroy()  
	{
		if ( !Application.isPlaying && Application.isEditor ) 
		{
			if(tempMaterial!=null)
			{
				DestroyImmediate(tempMaterial);
			}
		   	if(gameObject.activeSelf) 
		   	{
			   if(defaultMaterial !=null)
			   {
				    GetComponent<Renderer>().sharedMaterial = defaultMaterial;
			 		GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
			   }
			}

		}  
	}

	void OnDisable() 
	{
		 // activeSelf stays true unless this GameObject itself is being deactivated, so the
		 // default material is put back only in that case.
		 if(gameObject.activeSelf) 
		 {
			if(defaultMaterial !=null)
			{
				GetComponent<Renderer>().sharedMaterial = defaultMaterial;
				GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
			}
		 }
	}
	void OnEnable () 
	{
		if (defaultMaterial == null)
		{
			defaultMaterial = new Material(Shader.Find("Sprites/Default"));
		}
		
		if (ForceMaterial == null)
		{
			ActiveChange = true;
			if(tempMaterial!=null)
			{
				DestroyImmediate(tempMaterial);
			}
			tempMaterial = new Material(Shader.Find(shader));
			tempMaterial.hideFlags = HideFlags.None;
			GetComponent<Renderer>().sharedMaterial = tempMaterial;
			
		}
		else
		{
			ForceMaterial.shader = Shader.Find(shader);
			ForceMaterial.hideFlags = HideFlags.None;
			GetComponent<Renderer>().sharedMaterial = ForceMaterial;	
		} 
	
	}

}
