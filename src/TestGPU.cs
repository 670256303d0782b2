using UnityEngine;

/// <summary>
/// CheckGPU flags a GPU whose device name contains both "Adreno" and "205". On such a GPU, when
/// both references are set, it puts faultyGpuMaterial in the first material slot of
/// chickenFeathers.
/// </summary>
public class TestGPU : MonoBehaviour {
    
    public bool faultyGPU;
	public Material faultyGpuMaterial;
	public Transform chickenFeathers;
	
	void CheckGPU () 
		{
		faultyGPU = CheckGPUTypeForClipError (SystemInfo.graphicsDeviceName);
		if (faultyGPU && chickenFeathers != null && faultyGpuMaterial != null) 
			{
			// renderer.materials returns an array copy, so the modified array has to be assigned
			// back.
			var materials = chickenFeathers.renderer.materials;
			materials[0] = faultyGpuMaterial;
			chickenFeathers.renderer.materials = materials;
			}
	}
	
	bool CheckGPUTypeForClipError (string gpuType) 
		{
		bool result = false;
		
		if (gpuType.Contains ("Adreno") && gpuType.Contains ("205"))
			result = true;
		
		return result;
	}
}
