using UnityEngine;
using AlleLix;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class scStageNotice : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {        
    }
}
