/*
 * Drives a delete-save confirmation. UseDeleteSave shows the warning panel, UseYesDelete erases
 * every PlayerPrefs key and hides the panel, and UseNoDelete only hides it.
 */
using UnityEngine;

public class ClearSave : MonoBehaviour {
    
    public GameObject deleteWarning;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void UseDeleteSave()
    {
        deleteWarning.gameObject.SetActive(true);     
    }
    
    public void UseYesDelete()
    {
        PlayerPrefs.DeleteAll();
        deleteWarning.gameObject.SetActive(false);
    }

    public void UseNoDelete()
    {
        deleteWarning.gameObject.SetActive(false);
    }
}
