using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Points on a drone's body that its bullets leave from.
/// </summary>
public class PublicInfoDrone : MonoBehaviour
{
    public List<Transform> listTransPointAttack = new List<Transform>();
}
