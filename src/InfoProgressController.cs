using UnityEngine;

/// <summary>
/// Component with empty Start and Update hooks; it performs no work.
/// </summary>
public class InfoProgressController : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
