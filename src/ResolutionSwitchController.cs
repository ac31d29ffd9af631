/*
 * At start, unless running in the editor with disableInEditor set, loads the HD atlas prefab from
 * Resources/Atlases and makes it the reference atlas's replacement, so sprites using the reference
 * draw from HD art.
 */
using UnityEngine;
public class ResolutionSwitchController : MonoBehaviour{	
	public string SDAtlasName;
	public string HDAtlasName;
	public GameObject ReferenceAtlas;
	public GameObject ReplacementAtlas;
	public bool disableInEditor = true;
	
	public int HDResolutionCutOff = 640;
	public int SHDResolutionCutOff = 1024;
	
	void Start(){
		if (disableInEditor && Application.isEditor)
			return;
		
		ReplacementAtlas = Resources.Load("Atlases/" + HDAtlasName,typeof(GameObject)) as GameObject;
		
		if (ReplacementAtlas && ReferenceAtlas){
			UIAtlas referenceUIAtlas = ReferenceAtlas.GetComponent<UIAtlas>();
			referenceUIAtlas.replacement = ReplacementAtlas.GetComponent<UIAtlas>();
		}
	}
}
