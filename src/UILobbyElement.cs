/*
 * Keeps a lobby flag and toggles its own object; the flag and the object's visibility are set
 * separately and never touch each other.
 */
using UnityEngine;


public class UILobbyElement : MonoBehaviour
{
    public bool isActive = false;

    private GameObject mgameObject;

    public void InitConstant()
    {
        mgameObject = gameObject;
    }

    public void SetActive (bool isActive)
    {
        this.isActive = isActive;
    }
    

    /// <summary>
    /// InitConstant must run first, because until then mgameObject is null.
    /// </summary>
    public void SetEnableObject (bool isActive)
    {
        mgameObject.SetActive(isActive);
    }

    
}
